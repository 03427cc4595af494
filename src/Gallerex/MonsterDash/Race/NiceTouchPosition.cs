/*
 * Holds one touch window and its result: judge returns result when the position lies in [startPos,
 * endPos], both ends included, and Failure otherwise.
 */
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using static Gallerex.MonsterDash.Packet.CourseLayout;

namespace Gallerex.MonsterDash.Race
{
    public class NiceTouchPosition
    {
        public float startPos;
        public float endPos;
        public RaceConstants.NiceTouchResult result;

        public RaceConstants.NiceTouchResult judge(float pos)
        {
            if (startPos <= pos && endPos >= pos)
            {
                return this.result;
            }

            return RaceConstants.NiceTouchResult.Failure;
        }
    }

}
