/*
 * Writes a message to the Unity console wrapped in a rich-text color tag, but only when debug
 * logging is turned on in Settings.
 */
using UnityEngine;

namespace Gallerex.GALLANO {
	public class Logger
	{
		public static void Log(string message)
		{
			if(Settings.ShowDebugLog)
			{
				Debug.Log("<color=" + Settings.DebugLogColor + ">" + message + "</color>");
			}
		}

		private Logger()
		{
		}
	}
}
