/*
 * Escaping turns spaces into '+', which is changed to %20 for the mailto link; literal plus signs
 * are already escaped as %2B.
 */
using UnityEngine;

namespace Gallerex.SNS
{
	/// <summary>
	/// メールで件名と本文を送る
	/// </summary>
	public static class zMail
	{
		public static void SendMessage(string title, string body)
		{
			Application.OpenURL("mailto:?subject=" + WWW.EscapeURL(title).Replace("+", "%20") + "&body=" + WWW.EscapeURL(body).Replace("+", "%20"));
		}
	}
}
