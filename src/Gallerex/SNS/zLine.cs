/*
 * Opens LINE's message scheme with the text URL-escaped onto the path.
 */
using UnityEngine;

namespace Gallerex.SNS
{
	/// <summary>
	/// LINE でテキストを送る
	/// </summary>
	public static class zLine
	{
		public static void SendMessage(string text)
		{
			Application.OpenURL("line://msg/text/" + WWW.EscapeURL(text));
		}
	}
}
