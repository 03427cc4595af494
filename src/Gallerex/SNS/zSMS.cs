/*
 * Opens an sms link with no recipient and the escaped text as body.
 */
using UnityEngine;

namespace Gallerex.SNS
{
	/// <summary>
	/// SMS でテキストを送る
	/// </summary>
	public static class zSMS
	{
		public static void SendMessage(string text)
		{
			Application.OpenURL("sms:?body=" + WWW.EscapeURL(text));
		}
	}
}
