using UnityEngine;

namespace Gallerex.SNS
{
	/// <summary>
	/// Facebook で URL をシェアする
	/// </summary>
	public static class zFb
	{
		public static void ShareURL(string url)
		{
			// Escaping keeps the shared URL's own query string inside the u parameter.
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL(url));
		}
	}
}
