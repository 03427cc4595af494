namespace Gallerex.Sdk.NguiEx
{
	/// <summary>
	/// NGUIでないレンダラー(Spineなど)の描画順を、指定したパネルに合わせる
	/// </summary>
	public class SortingOrderModifier : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// 描画順を合わせるパネル
		/// </summary>
		public UIPanel Target { get; set; }
	}
}
