namespace Gallerex.MonsterDash.Menu.TimeAttack
{
	/// <summary>
	/// ロード先を予約するキュー
	/// </summary>
	public class ReserveLoadQueue
	{
		/// <summary>
		/// ロード始める位置
		/// </summary>
		public int loadFrom;

		/// <summary>
		/// ロードを終える位置
		/// </summary>
		public int loadTo;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fromNum">ロード始める位置</param>
		/// <param name="toNum">ロードを終える位置</param>
		public ReserveLoadQueue(int fromNum, int toNum) {
			// Both bounds are stored as given; nothing checks that fromNum is not above toNum.
			loadFrom = fromNum;
			loadTo = toNum;
		}
	}
}
