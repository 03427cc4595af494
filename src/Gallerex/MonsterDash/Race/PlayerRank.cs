/*
 * Fills one row of a race ranking list from result packets: the player's name, the first monster's
 * icon, the rank sprite and time, plus points whose layout depends on the play type. Initialize
 * sets everything in one pass and highlights the row whose player id matches the user player.
 * MultiReadyOk later only turns on the ready marker, and PlayerId exposes the stored id so the row
 * can be found by player.
 */
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Race.Element;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Race {
	//--------------------------------------------------------------------
	// 順位エレメント
	//--------------------------------------------------------------------
	public class PlayerRank : MonoBehaviour {

		//--------------------------------------------------------------------
		// プロパティ
		//--------------------------------------------------------------------
		[SerializeField]
		private UISprite rankSprite = null;
		[SerializeField]
		private UILabel nameParam = null;
		[SerializeField]
		private UILabel timeParam = null;
		[SerializeField]
		private MonsterIconUI monsterIcon = null;
		[SerializeField]
		private UISprite frameSprite = null;
		[SerializeField]
		private GameObject multiObject = null;
		[SerializeField]
		private UILabel totalPointParam = null;
		[SerializeField]
		private UILabel getPointParam = null;
		/// <summary>
		/// Optional, like multiObject; both are null-checked before use.
		/// </summary>
		[SerializeField]
		private GameObject okObject = null;

		//--------------------------------------------------------------------
		// クラス変数
		//--------------------------------------------------------------------
		private PlayTypeCode playType = PlayTypeCode.INVALID;
		/// <summary>
		/// Copied from the result packet in Initialize; stays 0 until then.
		/// </summary>
		private int playerId = 0;
		public int PlayerId { get { return this.playerId; } }
		
		//--------------------------------------------------------------------
		// イベント
		//--------------------------------------------------------------------
		/// <summary>
		/// イベント:初期化
		/// </summary>
		void Awake() {
		}
		
		/// <summary>
		/// イベント:開始
		/// </summary>
		void Start() {
		}
		
		/// <summary>
		/// イベント:フレーム更新
		/// </summary>
		void Update() {
		}
		
		//--------------------------------------------------------------------
		// イベント処理
		//--------------------------------------------------------------------
		public void Initialize( 
			PlayTypeCode playType, 
			RaceResultPacket resultPacket, 
			RaceSeriesResultEntity beforeResultPacket, 
			RaceSeriesResultEntity afterResultPacket, 
			RaceTeamPacket teamPacket,
			bool isTotal = false
			) {
			
            RaceManager raceManager = RaceManager.Instance;
			MasterDataContainer mdc = MasterDataContainer.GetInstance();

			// With NGUI encoding off, the player's name is shown literally, and any color or
			// markup codes in it are not parsed.
			this.nameParam.supportEncoding = false;
			this.nameParam.text = teamPacket.playerName;
			this.playerId = resultPacket.playerId;
			
			// Only the first monster of the team drives the icon, so the team list must hold at
			// least one entry, and its id must be present in the master monster dictionary.
			int monsterId = teamPacket.raceMonsterPacketList[0].monsterId;
			this.monsterIcon.Initialize(mdc.MonsterDictionary[monsterId].Monster);
			
			// The frame highlight is turned on only for the user's own row.
			Player player = raceManager.GetUserPlayer();
			if( resultPacket.playerId == player.PlayerId ) {

				this.frameSprite.enabled = true;
			}else {

				this.frameSprite.enabled = false;
			}
            // Play types not listed here leave the rank, time and point labels unchanged.
            switch (playType) {
                case PlayTypeCode.SINGLE: {

                    // The rank sprite name is the result code padded to two digits, so code 2
                    // gives re_ranking02. SINGLE shows the time without the not-cleared check that
                    // the other modes use.
                    this.rankSprite.spriteName = "re_ranking" + string.Format("{0:D2}", (int)resultPacket.raceResultCode);
					this.timeParam.text = LapTime.ConverLapTime( resultPacket.timeRecord );

					if( this.multiObject != null ) {
						this.multiObject.SetActive( false );
					}
                    break; }
                case PlayTypeCode.MULTI: {
						
					// The total row uses the after-series entity for rank, cumulative time and
					// total points, and leaves the gained-points label empty.
					if( isTotal ) {
						this.rankSprite.spriteName = "re_ranking" + string.Format("{0:D2}", (int)afterResultPacket.raceResultCode);
						float time = afterResultPacket.totalClearTime;
						// A time of zero or less is shown as the localized not-cleared text rather
						// than as a lap time.
						if (time > 0.0f) {
							this.timeParam.text = LapTime.ConverLapTime(time);
						} else {
							this.timeParam.text = ExLocalization.Get("Race_Result_NotClaerTime");
						}
						this.totalPointParam.text = afterResultPacket.rankPoint + ExLocalization.Get("Race_Result_Point");
						this.getPointParam.text = string.Empty;
					} else {
						this.rankSprite.spriteName = "re_ranking" + string.Format("{0:D2}", (int)resultPacket.raceResultCode);
						float time = resultPacket.timeRecord;
						if (time > 0.0f) {
							this.timeParam.text = LapTime.ConverLapTime(time);
						} else {
							this.timeParam.text = ExLocalization.Get("Race_Result_NotClaerTime");
						}
						// A null before-entity shows 0 points; otherwise the total before this
						// race is shown, with this race's points beside it as +N.
						if (beforeResultPacket == null) {
							this.totalPointParam.text = 0 + ExLocalization.Get("Race_Result_Point");
						} else {
							this.totalPointParam.text = beforeResultPacket.rankPoint + ExLocalization.Get("Race_Result_Point");
						}
						this.getPointParam.text = "+" + resultPacket.point;
					}
					// The ready marker starts hidden and is shown only by MultiReadyOk.
					if( this.okObject != null ) {
						this.okObject.SetActive( false );
					}
					if( this.multiObject != null ) {
						this.multiObject.SetActive( true );
					}
				break; }
				// PARTY colors the name by group, using the user color when the team shares the
				// user's race group, and hides the points and the multi panel.
				case PlayTypeCode.PARTY: {
					
                    // グループが一緒系のオンライン
                    if (player.RaceGroupCode == teamPacket.raceGroupCode) {
						this.nameParam.color = RaceConstants.USER_TEXT_COLOR;
					}else {
						this.nameParam.color = RaceConstants.OTHER_TEXT_COLOR;
					}
					
					this.rankSprite.spriteName = "re_ranking" + string.Format("{0:D2}", (int)resultPacket.raceResultCode);
					float time2 = resultPacket.timeRecord;
					if (time2 > 0.0f) {
						this.timeParam.text = LapTime.ConverLapTime(time2);
					} else {
						this.timeParam.text = ExLocalization.Get("Race_Result_NotClaerTime");
					}
					this.totalPointParam.text = string.Empty;
					this.getPointParam.text = string.Empty;
					if( this.okObject != null ) {
						this.okObject.SetActive( false );
					}
					if( this.multiObject != null ) {
						this.multiObject.SetActive( false );
					}
				break; }
			}
		}
		
		/// <summary>
		/// Has no effect when okObject is not assigned.
		/// </summary>
		public void MultiReadyOk() {
			
			if( this.okObject != null ) {
				this.okObject.SetActive( true );
			}
		}
	}
}
