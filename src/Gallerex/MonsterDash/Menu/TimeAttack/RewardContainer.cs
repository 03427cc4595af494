namespace Gallerex.MonsterDash.Menu.TimeAttack {
	/// <summary>
	/// 報酬コンテナ
	/// </summary>
	public static class RewardContainer {

		/// <summary>
		/// モンスター以外の報酬の種類: 報酬画像(mr%05d)のモデルID
		/// </summary>
		public static class CONTAINER_TYPE {
			/// <summary>プレゼントボックス(クリスタル)</summary>
			public const int PRESENT_BOX = 1;
			/// <summary>ゴールド</summary>
			public const int GOLD = 2;
			/// <summary>ガチャポイント</summary>
			public const int GACHA_POINT = 3;
			/// <summary>パレット(進化素材)</summary>
			public const int PALLET = 4;
			/// <summary>木の実(アイテム)</summary>
			public const int ITEM_BERRY = 5;
			/// <summary>経験値</summary>
			public const int EXP = 6;
			/// <summary>メダル</summary>
			public const int ITEM_MEDAL = 7;
		}
	}
}
