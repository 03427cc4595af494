/*
 * Drives the party-mode series result screen as a small state machine. Initialize finds the local
 * player's entry in the cached series result, builds one hidden row per race, plays the start
 * animation and enters Start. OnStartEffectEndEvent switches to TimeList, where Update reveals the
 * rows one at a time and then plays the total animation. The total, bonus and win handlers chain
 * the remaining animations, and once the win handler has entered Wait, TapNextProc hands control
 * back to the race UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Race.Element;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Animators;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race {
    public class PartyResultUI : MonoBehaviour {

        [SerializeField]
        private RaceUI raceUI = null;

		[SerializeField]
		private UILabel tournamentTitleParam = null;
		[SerializeField]
		private GameObject newRecordObject = null;
		[SerializeField]
		private UILabel totalTimeParam = null;

		[SerializeField]
		private Animator startAnimator = null;
		[SerializeField]
		private Animator totalAnimator = null;
		[SerializeField]
		private Animator bonusAnimator = null;
		[SerializeField]
		private Animator winAnimator = null;

		[SerializeField]
		private GameObject raceTimeListParentObject = null;
		[SerializeField]
		private UIGrid raceTimeListGrid = null;
		[SerializeField]
		private GameObject partsRaceTimeObject = null;
		/// <summary>
		/// Rows built by Initialize, in race order; Update reveals them by index and compares their
		/// count with raceClearListCount.
		/// </summary>
		private List<ResultRaceTime> raceTimeList = null;
        
        [SerializeField]
        private RaceSeriesTrophyCode raceSeriesTrophyCode = RaceSeriesTrophyCode.GOLD;

		[SerializeField]
		private GameObject tapNextObject = null;

		/// <summary>
		/// Countdown to the next row reveal, reset to raceClearTimeShowTime after each reveal.
		/// </summary>
		private float raceClearTimer = 0.0f;
		[SerializeField]
		private float raceClearTimeShowTime = 0.5f;
		/// <summary>
		/// Number of rows revealed so far; once it equals the row count, the list is complete.
		/// </summary>
		private int raceClearListCount = 0;

		/// <summary>
		/// Start and Effect have no Update work; they only wait for an End event handler to move
		/// the mode on.
		/// </summary>
		public enum Mode {

			Invalid = -1,
			Wait = 0,
			Start = 1,
			TimeList = 2,
			Effect = 3,
		};

		private Mode mode = Mode.Invalid;
		
		void Awake() {

			this.mode = Mode.Invalid;
		}

		// Use this for initialization
		void Start() {
		}
		
		// Update is called once per frame
		void Update() {
			switch( this.mode ) {
				case Mode.Invalid: {
				break; }
				case Mode.Wait: {

				break; }
				case Mode.TimeList: {

					// With 3 rows and a 0.5 second interval, rows appear at 0.5, 1.0 and 1.5
					// seconds after entering TimeList, and the following frame switches to Effect.
					// An empty list goes straight to Effect on the first frame.
					if( this.raceClearListCount == this.raceTimeList.Count ) {

						this.mode = Mode.Effect;
						this.totalAnimator.Play( "partyResultTotal" );
					}else {

						this.raceClearTimer -= Time.deltaTime;
						if( this.raceClearTimer <= 0.0f ) {

							this.raceClearTimer = this.raceClearTimeShowTime;
							this.raceTimeList[ this.raceClearListCount ].gameObject.SetActive( true );
							this.raceClearListCount ++;
						}
					}
				break; }
			}
			
		}

		/// <summary>
		/// Must run before the animation chain starts, since it sets the mode to Start and creates
		/// the rows that Update indexes.
		/// </summary>
		public void Initialize() {

            RaceManager raceManager = RaceManager.Instance;

			this.tapNextObject.SetActive( false );

            RaceSeriesEndResultDetailPacket raceSeriesEndResultDetailPacket = null;
            RaceSeriesResultEntity raceSeriesResultEntity = null;
            List<RaceSeriesEndResultDetailPacket> packetList = RaceDataCache.GetInstance().RaceSeriesEndResult.raceSeriesEndResultDetailPacketList;

            // There is no break, so if several packets match the player id, the last one is used.
            foreach (RaceSeriesEndResultDetailPacket packet in packetList) {

                if (packet.playerId == PlayerObject.getInstance().PlayerId) {
                    raceSeriesEndResultDetailPacket = packet;
                    raceSeriesResultEntity = packet.raceSeriesResultEntity;
                }
            }

            PlayerObject.getInstance().PlayerStatus = raceSeriesEndResultDetailPacket.playerStatusPacket;
			
			this.tournamentTitleParam.text = RaceDataCache.GetInstance().RaceSeriesStartResult.raceSeriesName;

			this.raceTimeList = new List<ResultRaceTime>();
            for (int index = 0; index < raceSeriesResultEntity.raceResultPacketList.Count; ++index) {
				
				GameObject obj = NGUITools.AddChild( this.raceTimeListParentObject, this.partsRaceTimeObject );
				obj.transform.localPosition.Set( 0.0f, 0.0f, 0.0f );
				// Names get a two-digit index, so index 3 gives ResultRaceTime03; the round label
				// uses index + 1, so the first row reads as round 1.
				obj.name = string.Format( "ResultRaceTime{0:D2}", index );
				
				ResultRaceTime rt = obj.GetComponent<ResultRaceTime>();
				this.raceTimeList.Add( rt );

                string tournamentName = ExLocalization.Get( "Race_Result_Round" ) + (index + 1);
                rt.Initialize(PlayTypeCode.PARTY, tournamentName, raceSeriesResultEntity.raceResultPacketList[index]);
			}

            // Kept for the bonus and win handlers, which pick animation states from its numeric
            // value.
            this.raceSeriesTrophyCode = raceSeriesResultEntity.raceSeriesTrophyCode;

			this.totalTimeParam.text = LapTime.ConverLapTime( raceSeriesResultEntity.totalClearTime );

            if (raceSeriesEndResultDetailPacket.isNewRecord) {
				this.newRecordObject.SetActive( true );
			} else {
				this.newRecordObject.SetActive( false );
			}

            base.gameObject.SetActive(true);

			// The grid is laid out while the new rows are still active, and only afterwards are
			// the rows hidden for the timed reveal.
			this.raceTimeListGrid.repositionNow = true;
			this.raceTimeListGrid.Reposition();
			foreach( ResultRaceTime rt in this.raceTimeList ) {
				
				rt.gameObject.SetActive( false );
			}
			// Resetting the timer and counter here makes the reveal start from the first row with
			// a full interval.
			this.raceClearTimer = this.raceClearTimeShowTime;
			this.raceClearListCount = 0;

			// The other three animators are parked in Wait so that no later stage shows before its
			// turn.
			this.startAnimator.Play( "partyResultStart" );
			this.totalAnimator.Play( "Wait" );
			this.bonusAnimator.Play( "Wait" );
			this.winAnimator.Play( "Wait" );

			this.mode = Mode.Start;
		}

		public void OnStartEffectEndEvent() {

			this.mode = Mode.TimeList;
		}
		
		public void OnTotalEffectEndEvent() {

            // A trophy above NONE plays the bonus state named by its numeric value; otherwise the
            // bonus stage is skipped by calling the bonus end handler directly.
            if (this.raceSeriesTrophyCode > RaceSeriesTrophyCode.NONE) {
				this.bonusAnimator.Play( "partyResultBonus" + (int)this.raceSeriesTrophyCode );
			} else {
				this.OnBonusEffectEndEvent();
			}
		}
		
		public void OnBonusEffectEndEvent() {

			// Runs for every trophy code, including NONE, and appends the code's integer to the
			// state name.
			this.winAnimator.Play( "partyResultWin" + (int)this.raceSeriesTrophyCode );
		}
		
		/// <summary>
		/// Showing the tap prompt and entering Wait is what lets TapNextProc act.
		/// </summary>
		public void OnWinEffectEndEvent() {

			this.tapNextObject.SetActive( true );
			this.mode = Mode.Wait;
		}

		public void TapNextProc() {

			// Taps outside Wait are ignored, and setting Invalid afterwards makes later taps do
			// nothing, so StartBonusResult runs once per pass through the chain.
			if( this.mode == Mode.Wait ) {

				SoundManager.Instance.PlaySe( "se00", false, 1f );
                this.raceUI.StartBonusResult();
                this.mode = Mode.Invalid;
			}
		}
	}
}
