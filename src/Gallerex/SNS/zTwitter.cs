/*
 * Opens the Twitter post scheme with the escaped text as the message.
 */
using UnityEngine;

namespace Gallerex.SNS
{
	/// <summary>
	/// Twitter でテキストを投稿する
	/// </summary>
	public static class zTwitter
	{
		public static void SendMessage(string text)
		{
			Application.OpenURL("twitter://post?message=" + WWW.EscapeURL(text));
		}
	}
}
