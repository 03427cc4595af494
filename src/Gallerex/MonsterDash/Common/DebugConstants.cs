/*
 * Holds a fixed user ID and player ID for debugging as const strings, so their values are compiled
 * into every place that uses them.
 */
namespace Gallerex.MonsterDash.Common
{
    public class DebugConstants
    {

        /// <summary>
        /// コミュニケーションツールで使用するデバック用ID
        /// </summary>
        public const string DEBUG_UID = "testuser003";

        /// <summary>
        /// デバック用ID
        /// </summary>
        public const string DEBUG_PLAYER_ID = "999999999";
        

    }
}
