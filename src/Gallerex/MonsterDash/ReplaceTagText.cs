/*
 * Replaces every occurrence of a tag with a value, either in given text or in the localized text
 * found for a key.
 */
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash
{
	/// <summary>
	/// 文言中のタグ([UserId] など)を値に置き換える
	/// </summary>
	public static class ReplaceTagText
	{
		/// <summary>
		/// ローカライズキーの文言のタグを値に置き換える
		/// </summary>
		public static string ReplaceKey(string locKey, string tag, string value)
		{
			return ReplaceText(ExLocalization.Get(locKey), tag, value);
		}

		/// <summary>
		/// 文言のタグを値に置き換える
		/// </summary>
		public static string ReplaceText(string text, string tag, string value)
		{
			// Null text returns null; a null value deletes the tag.
			return text == null ? null : text.Replace(tag, value ?? string.Empty);
		}
	}
}
