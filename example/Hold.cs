using System.Collections.Generic;
using UnityEngine;

namespace MonsterDash.Example
{
    /// <summary>
    /// A hold on an object, as the scenes' press-and-hold triggers did: a finger kept down for <see cref="Seconds"/> calls
    /// <see cref="onHold"/> once; a tap does not.
    /// </summary>
    public class Hold : MonoBehaviour
    {
        public const float Seconds = 0.5f;

        public List<EventDelegate> onHold = new List<EventDelegate>();

        float pressedAt = -1f;

        void OnPress(bool pressed)
        {
            pressedAt = pressed ? Time.time : -1f;
        }

        void Update()
        {
            if (pressedAt < 0f || Time.time - pressedAt < Seconds) return;
            pressedAt = -1f;
            EventDelegate.Execute(onHold);
        }
    }
}
