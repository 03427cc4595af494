/*
 * Sets up and drives one racing monster: Load is a coroutine that reads master data for the
 * monster, builds its skills, waits for its skeleton data to finish loading, then spawns the
 * visual object, the shadow and the starting stats. Speed and stamina values sit in XOR-encoded
 * integer fields behind float properties, and the Stamina setter clamps the value and copies it
 * into the shared RaceMonsterPacket. Callers use isLoad to tell that Load has finished.
 * InitializePivot, the position getters and the ground effects all depend on the objects Load
 * created. Per-frame code then adjusts stamina, animation and the AI cooldown through the small
 * helpers below.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{

	/// <summary>
	/// モンスターコントロールクラス
	/// </summary>
	public class Monster : MonoBehaviour
	{

		private const float MONSTER_SPINE_OBJECT_LOCAL_SCALE_X = 58f;
		private const float MONSTER_SPINE_OBJECT_LOCAL_SCALE_Y = 58f;

        [SerializeField]
        public ActionSkill ActionSkill;

        public List<PassiveSkill> PassiveSkills;

        public LeaderSkill LeaderSkill;

        [SerializeField]
        public SkillEffect skillEffect;
        
        [SerializeField]
        public MonsterMasterPacket MonsterMasterPacket { get; private set; }

        [SerializeField]
        public RaceMonsterPacket RaceMonsterPacket { get; private set; }


		//最大スピード
		const int LOIN = 600481367;
		/// <summary>
		/// Each backing int holds the value in thousandths, cut toward zero and XORed with LOIN.
		/// The getter XORs again and divides by 1000: 12.3456 is stored from 12345 and reads back
		/// as 12.345. Scaled values must fit in an int.
		/// </summary>
		private int maxSpeed;
		public float MaxSpeed
		{
			get	{ return (maxSpeed^LOIN) / 1000f; }
			set { maxSpeed = (int)(value * 1000f) ^ LOIN; }
		}
		private int nowMaxSpeed;
		public float NowMaxSpeed
		{
			get { return (nowMaxSpeed ^ LOIN) / 1000f; }
			set { nowMaxSpeed = (int)(value * 1000f) ^ LOIN; }
		}
		private int speed;
		public float Speed
		{
			get { return (speed ^ LOIN) / 1000f; }
			set { speed = (int)(value * 1000f) ^ LOIN; }
		}
		//最大スタミナ
		private int maxStamina;
		public float MaxStamina
		{
			get { return (maxStamina^LOIN) / 1000f; }
			set { maxStamina = (int)(value * 1000f) ^ LOIN; }
		}
		//スタミナ
		private int stamina;       
        public float Stamina
        {
        	get { return (stamina ^ LOIN) / 1000f; }
			set {
				// The clamp reads MaxStamina, so MaxStamina must be set first. A negative value
				// stores 0, and anything above the maximum stores the maximum.
				var v = Mathf.Clamp(value, 0, MaxStamina);
				stamina = (int)(v * 1000f) ^ LOIN;
                // Writing the clamped value into the packet keeps RaceMonsterPacket.stamina equal
                // to this property. Load can read it back later when isNextInitalize is true.
                if (RaceMonsterPacket != null) RaceMonsterPacket.stamina = v;
			}
        }
        private int dash;
        public float Dash
        {
        	get { return (dash ^ LOIN) / 1000f; }
			set { dash = (int)(value * 1000f) ^ LOIN; }
		}
		// LowStamina 補正前の RunSpeed
		private int rawSpeed;
		public float RawSpeed
		{
        	get { return (rawSpeed ^ LOIN) / 1000f; }
			set { rawSpeed = (int)(value * 1000f) ^ LOIN; }
        }
		
		//スピードが低下し始まるスタミナ割合
		public float SpeedDownRate;

        public System.Collections.Generic.Dictionary<Gallerex.MonsterDash.Codes.AttributeTypeCode, Gallerex.MonsterDash.Codes.AttributeMatchCode> AttrMatch
        {
            get { return MonsterMasterPacket.attributeMatchCodeMap; }
        }
        public long MuId
        {
            get { return RaceMonsterPacket.muid; }
        }

        // aiの重み
        public int[] AiTableWeights;

        public bool isLoad{ get; private set;}

        public Player Player;

        // モンスターオブジェクト
        public GameObject MonsterObject;
        
        // 地面効果オブジェクトのDictionary
        private Dictionary<AttributeTypeCode, GameObject> GroundEffectDictionary = new Dictionary<AttributeTypeCode, GameObject >();
        
        // 現在表示中の地面エフェクト
        private AttributeTypeCode currentGroundEffect = (AttributeTypeCode) (-1);
        
        // 影オブジェクト
        private GameObject ShadowObject;

        //位置補正(中心位置)
        private Vector3 posCenter;

		private SkeletonAnimation skeltonAnimation;

        // 次回ロードまでのAI切り替えのクールダウン
        public float aiSwitchCoolDownTime;

        /// <summary>
        /// True while the AI switch cooldown is still running. UpdateAiSwitchDisableTime counts it
        /// down to zero.
        /// </summary>
        public bool isAiSwitchCoolDownTime
        {
            get
            {
                return aiSwitchCoolDownTime > 0;
            }
        }

        /// <summary>
        /// A zeroed backing int would decode as LOIN/1000, not 0, so each encoded field is written
        /// explicitly. MaxStamina comes before Stamina so the clamp range is 0 to 0.
        /// RaceMonsterPacket is still null here, so nothing is written to it.
        /// </summary>
        protected void Awake()
        {
            MaxSpeed = 0f;
            NowMaxSpeed = 0f;
            Speed = 0f;
            MaxStamina = 0f;
            Stamina = 0f;
            Dash = 0f;
        }

        /// <summary>
        /// 各種ロード処理
        /// </summary>
        /// <returns>The load.</returns>
        public IEnumerator Load(Player player, RaceMonsterPacket rmp, bool isNextInitalize)
        {
            this.Player = player;
            RaceMonsterPacket = rmp;
            int monsterId = rmp.monsterId;
            // The indexer fails if monsterId has no master entry.
            var mm = MasterDataContainer.GetInstance().MonsterDictionary[monsterId];
            MonsterMasterPacket = mm.Monster;

            this.ActionSkill = new ActionSkill(mm.ActionSkill, rmp);
            this.PassiveSkills = new List<PassiveSkill>();

            if (mm.LeaderSkill != null)
            {
                this.LeaderSkill = new LeaderSkill(mm.LeaderSkill, mm.Monster.attributeTypeCode);
            }

            mm.PassiveSkillList.ForEach(pp =>
                                        {
                PassiveSkills.Add(new PassiveSkill(pp));
            });
            
            this.AiTableWeights = mm.AiTable.weights;

            // isLoad stays false until the very end. It becomes true even when loading fails, so
            // it does not signal success.
            isLoad = false;
            ResourceManager rm = ResourceManager.Instance;
            
            // AssetBundleファイル名
            string bundleName = ("m" + mm.Monster.modelId.ToString ("D5"));
            // データファイル名
            string dataFileName = (bundleName + "_SkeletonData");
            
            // データが有る場合は、読み込まない
            if (rm.GetLoadState(dataFileName) == ResourceManager.LoadState.END)
            {
            }
            else
            {
                // Loading starts only when the data is not already in the END state. Otherwise the
                // empty branch above reuses it.
                rm.LoadAssetBundleData("data/", dataFileName);
                rm.LoadData(string.Empty, dataFileName, dataFileName);
            }
            
            // 読み込みを待つ
            while ((rm.GetLoadState(dataFileName) != ResourceManager.LoadState.END) && (rm.GetLoadState(dataFileName) != ResourceManager.LoadState.ERROR))
            {
                // Waits one frame per iteration until the load reaches END or ERROR.
                yield return null;
            }
            rm.ReleaseAssetBundle( dataFileName );
            
            // 読み込み終了
            if (rm.GetLoadState (dataFileName) == ResourceManager.LoadState.END) {
                
                // 表示用モンスターオブジェクト生成
                var rm2 = RaceManager.Instance;
                // Everything from here to the shadow runs only after a successful load. On
                // failure, MonsterObject, skillEffect and ShadowObject stay unset.
                GameObject obj = Instantiate( rm2.PrefabSpineBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
                obj.name = this.MonsterMasterPacket.monsterName;
                obj.transform.parent = this.transform;
                obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = new Vector3(MONSTER_SPINE_OBJECT_LOCAL_SCALE_X, MONSTER_SPINE_OBJECT_LOCAL_SCALE_Y, 1f);
				// The Spine base prefab was just parented under this transform, so the child
				// search should find its SkeletonAnimation.
				skeltonAnimation = this.GetComponentInChildren<SkeletonAnimation>();
				skeltonAnimation.skeletonDataAsset = rm.GetObject(dataFileName) as SkeletonDataAsset;
				skeltonAnimation.Reset();
                MonsterObject = obj;
                
                // Level is 1-based, so it indexes the list at level-1. A list value of 120 plus a
                // speedPowerUp of 5 gives 125, and the 0.1 scale below makes it 12.5.
                this.MaxSpeed = this.MonsterMasterPacket.speedEachLevelList[ rmp.level-1 ] + rmp.speedPowerUp;
                // Max速度は 0.1 倍して使用する。
                this.MaxSpeed *= 0.1f;
                this.NowMaxSpeed = MaxSpeed;
                // MaxStamina is assigned before either Stamina branch, so the clamp uses the new
                // maximum.
                this.MaxStamina = this.MonsterMasterPacket.staminaEachLevelList[rmp.level-1] + rmp.staminaPowerUp;
                if( isNextInitalize )
                {
                    // On re-initialisation the stamina left in the packet carries over, capped by
                    // the new maximum. Otherwise the monster starts full.
                    this.Stamina = rmp.stamina;
                }
                else
                {
                    this.Stamina = MaxStamina;
                }
                this.SpeedDownRate = this.MonsterMasterPacket.speedDownLimit;

                
				// The lookup fails if dashLevel is not a key of the race design map.
				this.Dash = rm2.RaceDesign.dashLevelSpeedFactorMap[rmp.dashLevel];

				// スキルエフェクトの類初期化
                skillEffect = new SkillEffect(this);
                
                // 影オブジェクト表示
                UnityEngine.Object partsObj = Resources.Load(RaceConstants.PATH_PARTS + "shadow");
                if(partsObj)
                {
                    // 表示用影オブジェクト生成
                    GameObject shadowObj = Instantiate(partsObj, Vector3.zero, Quaternion.identity) as GameObject;
                    shadowObj.transform.parent = this.transform;
                    ShadowObject = shadowObj;
                    
                    // The shadow is first tinted by lane. InitializePivot may later override this
                    // with a party colour.
                    ShadowObject.GetComponent<SpriteRenderer>().color = (Color)RaceConstants.LANE_COLOR[player.Lane];
                }
                
                Debug.Log("Load Monster : " + this.MonsterMasterPacket.monsterName);
                SetAnimation(Player.RUNNER_ANIMATION_IDLE);
                transform.localScale = new Vector3( RaceConstants.MONSTER_OBJECT_SCALE_X,
                                    RaceConstants.MONSTER_OBJECT_SCALE_Y,
                                    1);
            }
            // 読み込み失敗
            else
            {
                Debug.LogError("### GameObject Instantiate Failed. " + dataFileName);
                skeltonAnimation = null;
            }
            
            // Set after both the success and the failure branch, so the coroutine always ends with
            // isLoad true.
            isLoad = true;

        }
        
        /// <summary>
        /// Each listed attribute gets one ground effect, looked up as "groundeffect" plus the code
        /// value in three digits, so 3 becomes "groundeffect003". Codes already loaded are skipped.
        /// A missing resource is not added, so a later call tries it again.
        /// </summary>
        public void LoadGroundEffect(List<AttributeTypeCode> attributeTypeList)
        {
            // attributeTypelist分ロード
            for (int i = 0; i < attributeTypeList.Count; i++)
            {
                AttributeTypeCode code = attributeTypeList [i];
                int id = (int)code;
                
                // すでにロード済みならスルー
                if( GroundEffectDictionary.ContainsKey(code) )
                {
                    continue;
                }
                
                UnityEngine.Object obj = Resources.Load(RaceConstants.PATH_GROUND_EFFECT + "groundeffect" + id.ToString("000"));
                if( obj )
                {
                    // 表示用地面効果オブジェクト生成
                    GameObject effectObj = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
                    effectObj.transform.parent = this.transform;
                    
                    GroundEffectDictionary.Add(code, effectObj);
                }
            }
        }
        
        public void SwitchGroundEffect(AttributeTypeCode attr)
        {
            // ノーマルは全て表示しない
            if( attr == AttributeTypeCode.INVALID )
            {
                // Disable All
                foreach( GameObject obj in GroundEffectDictionary.Values )
                {
                    obj.SetActive(false);
                }
                currentGroundEffect = (AttributeTypeCode) (-1);
                return;
            }
            
            // 現在のものと変わってるなら
            if( attr != currentGroundEffect )
            {
                // 違うモノならOff、一致したらOn
                foreach( AttributeTypeCode code in GroundEffectDictionary.Keys )
                {
                    if( attr == code )
                    {
                        GroundEffectDictionary[code].SetActive(true);
                        currentGroundEffect = code;
                    }
                    else
                    {
                        GroundEffectDictionary[code].SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes RawSpeed and Speed through their setters, so the encoded fields decode back as 0.
        /// </summary>
        public void ResetRunningParam()
        {
            RawSpeed = 0;
            Speed = 0;
        }

        /// <summary>
		/// スタンバイ中のスタミナ回復
		/// </summary>
		public void StandByRecovery(float t)
		{
			// Recovery equals the master rate times the skill multiplier times the elapsed time.
			// For example, 2 × 1.5 × 0.5 adds 1.5. This needs skillEffect, which exists only after
			// a successful Load.
			float addStamina = this.MonsterMasterPacket.staminaRecovery * this.skillEffect.StaminaRecovery * t;
			this.Stamina = Mathf.Min(this.MaxStamina, this.Stamina + addStamina);
		}


        //位置座標を調整
        public void InitializePivot()
		{
			// Uses the half-size of the spawned monster's rendered bounds. This needs
			// MonsterObject and ShadowObject from a successful Load.
			this.posCenter = MonsterObject.renderer.bounds.extents;
			//BIG,MAN,BABYで中心位置が前後ろ向きになるため、マイナスにする
			this.posCenter.x = -this.posCenter.x;
            
            Vector3 pos = MonsterBounds.GetSpineObjectPos(this, 0, MonsterBounds.EffectPos.RIGHT_SIDE);
            
            // The monster, its shadow and every ground effect are shifted by the negated x of the
            // right-side point. The shadow and effects sit at z 1, behind the monster at z 0.
            MonsterObject.transform.localPosition = new Vector3( -pos.x , 0, 0 );
            ShadowObject.transform.localPosition = new Vector3( -pos.x , 0, 1 );
            
            foreach( GameObject obj in GroundEffectDictionary.Values )
			{
				obj.transform.localPosition = new Vector3( -pos.x , 0, 1 );
			}
            RaceManager rm = RaceManager.Instance;
            // In party play, the shadow colour shows team membership instead of the lane colour
            // set in Load.
            if( rm.IsPartyPlay )
            {
                // パーティマッチならユーザカラー/敵カラー
                if( this.Player.RaceGroupCode == rm.GetUserPlayer().RaceGroupCode )
                {
                    ShadowObject.GetComponent<SpriteRenderer>().color = (Color) RaceConstants.PARTY_COLOR[RaceConstants.PARTY_USER_TEAM];
                }
                else
                {
                    ShadowObject.GetComponent<SpriteRenderer>().color = (Color) RaceConstants.PARTY_COLOR[RaceConstants.PARTY_ENEMY_TEAM];
                }
            }
		}


        /// <summary>
        /// These four getters pass this monster, index 0 and a named point to
        /// MonsterBounds.GetSpineObjectPos.
        /// </summary>
        public Vector3 GetCenterPos()
        {
            return MonsterBounds.GetSpineObjectPos(this, 0, MonsterBounds.EffectPos.CENTER);
        }
        public Vector3 GetHeadPos()
        {
            return MonsterBounds.GetSpineObjectPos(this, 0, MonsterBounds.EffectPos.HEAD);
        }
        public Vector3 GetRightPos()
        {
            return MonsterBounds.GetSpineObjectPos(this, 0, MonsterBounds.EffectPos.RIGHT_SIDE);
        }
        public Vector3 GetLeftPos()
        {
            return MonsterBounds.GetSpineObjectPos(this, 0, MonsterBounds.EffectPos.LEFT_SIDE);
        }


		/// <summary>
		/// 指定のアニメーション名に変更
		/// </summary>
		/// <param name="name">Name.</param>
		public void SetAnimation(string name)
		{
			// Skipping the call when the name already matches keeps a looping animation from
			// restarting. Update applies the new pose in the same frame. Without a skeleton the
			// call does nothing.
			if (this.skeltonAnimation != null && this.skeltonAnimation.AnimationName != name)
			{
				this.skeltonAnimation.state.SetAnimation(0, name, true);
				this.skeltonAnimation.Update();
			}
		}
        /// <summary>
        /// 現在のアニメーション名を取得
        /// </summary>
        /// <returns>The animation.</returns>
        public string GetAnimation()
        {
            if ( skeltonAnimation != null )
            {
                return skeltonAnimation.AnimationName;
            }
            // Returns an empty name when the skeleton failed to load.
            return string.Empty;
        }
        
        public void AddStamina( float add )
        {
            // The upper bound comes from Min here, and the setter's clamp floors a negative add at
            // 0.
            this.Stamina = Mathf.Min( this.Stamina + add, this.MaxStamina);
        }
        public bool CheckLowStamina()
		{
			// Stamina 30 of 100 gives a rate of 0.3, and with a SpeedDownRate of 0.3 this counts
			// as low. If MaxStamina is 0, Stamina is clamped to 0 as well. Then 0/0 is NaN, the
			// comparison is false, and the method returns false.
			float rate = this.Stamina / this.MaxStamina;
			if(rate <= this.SpeedDownRate)
            {
                return true;
			}
            return false;
		}
        
        /// <summary>
        /// Without a loaded skeleton this does nothing. A value of 1 restores normal playback
        /// speed.
        /// </summary>
        public void SetSkeltonAnimationPlaySpeed( float timeScale )
		{
			if( (skeltonAnimation != null) )
			{
				skeltonAnimation.timeScale = timeScale;
			}
		}
		
		public void ResetSkeltonAnimationPlaySpeed()
		{
			this.SetSkeltonAnimationPlaySpeed(1f);
		}

        public void UpdateAiSwitchDisableTime(float t)
        {
            // Subtracts the elapsed time and stops at zero, so the cooldown never goes negative.
            aiSwitchCoolDownTime = Mathf.Max(0, aiSwitchCoolDownTime - t);
        }
    }

}
