/*
 * Thin wrappers over Unity's Debug.Log. The tagged form prints, for example, "[Race] start" for
 * Log("Race", "start").
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// ログ出力
    /// </summary>
    public static class LogUtil
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void Log(string tag, string message)
        {
            Debug.Log("[" + tag + "] " + message);
        }
    }
}
