namespace Gallerex.GALLANO
{
	/// <summary>
	/// 仮想通貨の残高 (無償分と有償分).
	/// </summary>
	public struct Balance
	{
		/// <summary>
		/// Unpaid part of the balance; charge holds the paid part.
		/// </summary>
		public long free;
		public long charge;
	}
}
