/*
 * Shows a name tag for one player that follows that player's runner on screen. Initialize colors
 * and names four layout variants by lane, hides them, starts loading the party's icon textures,
 * and marks the icon ready. Show and Hide only record a request, and Update applies it to
 * leftObject on the next frame. Each frame, Update also projects the runner's world position into
 * UI space and moves this object there.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
	public class RaceIcon : MonoBehaviour
	{
		private enum DispType {
			INVALID = -1,
			IN_LEFT,
			IN_RIGHT,
			OUT_LEFT,
			OUT_RIGHT,
		};

		[SerializeField]
		private RaceUI raceUI;
		[SerializeField]
		private GameObject outRightObject;
		[SerializeField]
		private UISprite outRightFrameSprite;
		[SerializeField]
		private UITexture outRightIconTexture;
		[SerializeField]
		private UILabel outRightName;
		[SerializeField]
		private StaminaGauge outRightStaminaGauge;
		[SerializeField]
		private UISprite outRightSkillBuffSprite;

		[SerializeField]
		private GameObject outLeftObject;
		[SerializeField]
		private UISprite outLeftFrameSprite;
		[SerializeField]
		private UITexture outLeftIconTexture;
		[SerializeField]
		private UILabel outLeftName;
		[SerializeField]
		private StaminaGauge outLeftStaminaGauge;
		[SerializeField]
		private UISprite outLeftSkillBuffSprite;

		[SerializeField]
		private GameObject inRightObject;
		[SerializeField]
		private UILabel inRightName;
		[SerializeField]
		private StaminaGauge inRightStaminaGauge;
		[SerializeField]
		private UISprite inRightSkillBuffSprite;
		[SerializeField]
		private GameObject inLeftObject;
		[SerializeField]
		private UILabel inLeftName;
		[SerializeField]
		private StaminaGauge inLeftStaminaGauge;
		[SerializeField]
		private UISprite inLeftSkillBuffSprite;

		[SerializeField]
		private GameObject leftObject;

		/// <summary>
		/// One color per course lane, indexed by the player's Lane in SetColor; only lanes 0 to 3
		/// have an entry.
		/// </summary>
		private static readonly Color32[] LANE_COLOR = new Color32[]{
			new Color32(255,   0,   0, 255), 
			new Color32(  0, 100, 255, 255),
			new Color32(255, 200,   0, 255),
			new Color32(  0, 200,   0, 255),
		};

		private Player player;
		private DispType dispType = DispType.INVALID;
		private float skillBuffTime;
		private int skillBuffIndex;
		private bool isSkillBuff;
		/// <summary>
		/// Icon texture names per party slot, sized to the maximum party; unused slots hold an
		/// empty string.
		/// </summary>
		private string[] monsterTexureNameArray = new string[RaceConstants.MAX_PARTY_MEMBER_NUM];
		private bool isShow;
		private bool isHide;
		private bool isInitialize;
		private ResourceManager resMng;

		private static readonly float SKILL_BUFF_CHANGE_TIME = 0.5f;
		private static readonly string SKILL_BUFF_PREFIX = "player_buff";
		private static readonly string CP_BUFF_PREFIX 	 = "player_buffcp";
		private void Awake()
		{
			this.resMng = ResourceManager.Instance;
		}

		// Use this for initialization
		void Start()
		{
		}
		
		// Update is called once per frame
		void Update()
		{
			// Nothing happens before Initialize assigns player. After that, pending flags are
			// applied and cleared with Show before Hide, so a Show and a Hide requested in the
			// same frame leave leftObject hidden.
			if (this.player != null) {
				Monster runner = this.player.Runner;
				Vector3 runnerPosition = this.raceUI.CameraRaceToUIPoint(runner.transform.position);

				if (this.isShow) {
					this.isShow = false;
					this.leftObject.SetActive(true);
				}

				if (this.isHide) {
					this.isHide = false;
					this.leftObject.SetActive(false);
				}

				transform.position = runnerPosition;
			}
		}
		
		private void SetColor(int courseLane)
		{
			this.outRightName.color = LANE_COLOR[courseLane];
			this.outRightFrameSprite.color = LANE_COLOR[courseLane];
			this.outLeftName.color = LANE_COLOR[courseLane];
			this.outLeftFrameSprite.color = LANE_COLOR[courseLane];
			this.inRightName.color = LANE_COLOR[courseLane];
			this.inLeftName.color = LANE_COLOR[courseLane];
		}
		
		public void Show()
		{
			if (this.isInitialize) {
				this.isShow = true;
			}
		}

		public void Hide()
		{
			if (this.isInitialize) {
				this.isHide = true;
			}
		}
		
		public void Initialize(Player player)
		{
			this.player = player;

			SetColor(this.player.Lane);

			string name = this.player.RaceTeamPacket.playerName;
			this.outRightName.text = name;
			this.outLeftName.text = name;
			this.inRightName.text = name;
			this.inLeftName.text = name;

			this.outRightObject.SetActive(false);
			this.outLeftObject.SetActive(false);
			this.inRightObject.SetActive(false);
			this.inLeftObject.SetActive(false);
			this.leftObject.SetActive(false);
			
			for (int i = 0; i < this.monsterTexureNameArray.Length; i++) {
				this.monsterTexureNameArray[i] = string.Empty;
			}
			
			// Each icon name is the model id padded to five digits, so model id 123 gives
			// "mi00123". A load is requested only when the resource manager has not reached END
			// for that name. More monsters than MAX_PARTY_MEMBER_NUM would overrun the array.
			for (int i = 0; i < player.Monsters.Count; i++) {
				int monsterId = player.Monsters[i].MonsterMasterPacket.modelId;
				this.monsterTexureNameArray[i] = "mi" + monsterId.ToString("00000");
				if (this.resMng.GetLoadState(this.monsterTexureNameArray[i]) == ResourceManager.LoadState.END) {
					continue;
				}
				this.resMng.LoadTexture(string.Empty, this.monsterTexureNameArray[i], "Icon", 0);					
			}

			this.skillBuffTime = 0;
			this.skillBuffIndex = 0;
			this.isSkillBuff = false;
			// Clears the buff state and hides every buff sprite before the icon is marked ready.
			this.SetSkillBuff(null);
			this.isInitialize = true;
		}

		/// <summary>
		/// A null name hides the buff sprite on all four layout variants; any other name enables
		/// them and sets that sprite on each.
		/// </summary>
		private void SetSkillBuff(string spriteName)
		{
			if (spriteName != null) {
				this.outRightSkillBuffSprite.enabled = true;
				this.outLeftSkillBuffSprite.enabled = true;
				this.inRightSkillBuffSprite.enabled = true;
				this.inLeftSkillBuffSprite.enabled = true;
				this.outRightSkillBuffSprite.spriteName = spriteName;
				this.outLeftSkillBuffSprite.spriteName = spriteName;
				this.inRightSkillBuffSprite.spriteName = spriteName;
				this.inLeftSkillBuffSprite.spriteName = spriteName;
			}
			else {
				this.outRightSkillBuffSprite.enabled = false;
				this.outLeftSkillBuffSprite.enabled = false;
				this.inRightSkillBuffSprite.enabled = false;
				this.inLeftSkillBuffSprite.enabled = false;
			}
		}

		/// <summary>
		/// The star state takes priority and shows "player_buffcp002". Otherwise the method scans
		/// applied action skills in a circle starting at skillBuffIndex, wrapping a stale index to
		/// 0. It shows the first skill with a positive effectDuration as SKILL_BUFF_PREFIX plus its
		/// effect type in three digits, so type 5 gives "player_buff005". With no skills, or none
		/// active, the sprites are hidden.
		/// </summary>
		private void SelectShowSkillBuff()
		{
			Monster runner = this.player.Runner;
			System.Collections.Generic.List<ActionSkill> actionSkills = runner.skillEffect.AppliedActionSkills;
			
			int index = this.skillBuffIndex;
			if (index >= actionSkills.Count) {
				index = 0;
				this.skillBuffIndex = index;
			}
			if (runner.skillEffect.IsStar) {
				this.isSkillBuff = true;
				int type = 2;
				string spriteName = CP_BUFF_PREFIX + type.ToString("000");
				this.SetSkillBuff(spriteName);
			}
			else if (actionSkills.Count > 0) {
				while (true) {
					if (actionSkills.Count > 0) {
						if (actionSkills[index].Packet.effectDuration > 0) {
							this.skillBuffIndex = index;
							this.isSkillBuff = true;
							this.skillBuffTime = 0;

							int type = (int)actionSkills[this.skillBuffIndex].Packet.actionSkillEffectTypeCode;
							string spriteName = SKILL_BUFF_PREFIX + type.ToString("000");
							this.SetSkillBuff(spriteName);
							break;
						}
						
						index++;
						if (index >= actionSkills.Count) {
							index = 0;
						}
						
						// Stop when the scan returns to its starting index. For example, with
						// three skills, a start of 1 and none active, it checks 1, 2 and 0, then
						// hides the sprite.
						if (index == this.skillBuffIndex) {
							this.isSkillBuff = false;
							this.SetSkillBuff(null);
							break;
						}
					}
				}
			}
			else {
				this.isSkillBuff = false;
				this.SetSkillBuff(null);
			}
		}
	}
}
