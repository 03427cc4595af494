/*
 * Runs the gacha draw presentation as a mode-driven sequence. Initialize loads the draw prefab
 * chosen by the schedule's rendering type, picks an effect type (by weighted roll for premier
 * draws), builds one hidden GachaResultIcon per drawn monster and starts the ready animation. A
 * swipe then plays the start animation. Animation callbacks routed through GachaPrefabManager and
 * the icons either reveal a single monster's detail or step through the icon list. Taps advance
 * the reveal, and holding an icon in the final list opens the monster detail UI across a fade.
 * After the last fade-out, Update loads the gacha top scene and destroys this scene's root.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Gacha
{
	public class GachaRunManager : MonoBehaviour
	{
		// ガチャ開始のエフェクトタイプ
		enum GachaEffectType
		{
			/// <summary>
			/// Enum order matters, since the value is cast to int to index rows of
			/// PremierEffectTypeAnimationTable. The three Decision kinds end a single draw with
			/// end_decision and the rest with end_normal.
			/// </summary>
			Normal,
			NormalDecision,
			HopeNormal,
			HopeDecision,
			Decision,
		}

		// 演出レア度テーブル
		struct GachaPercentTable
		{
			public int percent;
			public GachaEffectType effectype;
		}

		// 演出アニメーションタイプ
		private string[,] PremierEffectTypeAnimationTable = {
			{"ready0", "start0"},
			{"ready0", "start1"},
			{"ready1", "start2"},
			{"ready1", "start3"},
			{"ready2", "start4"},			
		};

		/// <summary>
		/// Weighted tables walked cumulatively in Initialize; each sums to 100 to match a roll of 1
		/// to 100. The rare table applies when any drawn monster is RARE_4 or above.
		/// </summary>
		private GachaPercentTable[] premierRareEffectTypePercentTable;
		private GachaPercentTable[] premierNormalEffectTypePercentTable;

		/// <summary>
		/// Modes advance Init, Ready, Start, then for multi-draws IconList and IconListWait, and
		/// finally NextScene. Single draws stay in Start until the closing tap, and Invalid stops
		/// Update from acting after the scene is unloaded.
		/// </summary>
		enum Mode
		{
			Invalid = -1,
			Init,		
			Ready,
			Start,
			IconList,
			IconListEnd,
			IconListWait,	
			ShowMonsterDetailInit,
			ShowMonsterDetail,		
			NextScene,
		}
	
		Mode mode;

		private MenuUIInfo menuUIInfo;
		private GachaResultPacket gachaResultPacket;
		private GachaSchedulePacket gachaSchedulePacket;

		private GachaPrefabManager gachaPrefabManager;
		private FadeUI fadeUI;
		private ResourceManager resourceManager;
		private SoundManager soundManager;
		[SerializeField] private GameObject mainRootObject;

		[SerializeField] private GachaResultIcon partsIcon;
		[SerializeField] private UIGrid iconGrid;
		[SerializeField] private UIPanel iconPanel;
		[SerializeField] private GameObject panelBaseObject;
		[SerializeField] private GameObject resultBackGroundObject;

		[SerializeField] private Animator detailAnimator;
		[SerializeField] private UITexture detailTexture;

		[SerializeField] private GameObject resultTapObject;
		[SerializeField] private GameObject swaipeObject;
		/// <summary>
		/// Index of the monster currently being revealed, shared by the icon callbacks and
		/// OnResultTapEvent, which both advance it.
		/// </summary>
		private int dispMonsterIconIndex;

		private GachaEffectType gachaEffectType;
		private List<GachaResultIcon> monsterIconList = new List<GachaResultIcon>();

		private long selectedMonsterMuId = -1;
		/// <summary>
		/// Holds the fade's previous NotifyObj while this object borrows it for the monster detail
		/// round trip.
		/// </summary>
		private GameObject bkFadeUINotifyObj = null;

		void Awake()
		{
			premierRareEffectTypePercentTable = new GachaPercentTable[4];
			premierRareEffectTypePercentTable[0].percent = 5;
			premierRareEffectTypePercentTable[0].effectype = GachaEffectType.Normal;
			premierRareEffectTypePercentTable[1].percent = 20;
			premierRareEffectTypePercentTable[1].effectype = GachaEffectType.NormalDecision;
			premierRareEffectTypePercentTable[2].percent = 70;
			premierRareEffectTypePercentTable[2].effectype = GachaEffectType.HopeDecision;
			premierRareEffectTypePercentTable[3].percent = 5;
			premierRareEffectTypePercentTable[3].effectype = GachaEffectType.Decision;

			premierNormalEffectTypePercentTable = new GachaPercentTable[2];
			premierNormalEffectTypePercentTable[0].percent = 90;
			premierNormalEffectTypePercentTable[0].effectype = GachaEffectType.Normal;
			premierNormalEffectTypePercentTable[1].percent = 10;
			premierNormalEffectTypePercentTable[1].effectype = GachaEffectType.HopeNormal;
		}

		// Use this for initialization
		void Start()
		{
			fadeUI = CommonUIManager.Instance.FadeUI;
			mode = Mode.Init;
			resourceManager = ResourceManager.Instance;

			MenuUIInfo info = MenuUIInfo.getInstance();
			info.NowScene = SceneNameDefine.SCENE.MAIN_GACHA_PRODUCTION_RUN_GACHA;
			soundManager = SoundManager.Instance;
			soundManager.SetBgmPlayVolume(0.3f);

			//下部配置メニューオフ
			MenuUIManager menuUIManager = MenuUIManager.Instance;
			menuUIManager.VariabilityAreaObj.SetActive(false);
			menuUIManager.BtnAreaObj.SetActive(false);
			menuUIManager.enabled = false;

			resultTapObject.SetActive(false);
		}

		// Update is called once per frame
		void Update()
		{
			// Nothing happens while a fade runs, so the NextScene switch waits for the fade-out
			// begun by the final tap.
			if (!fadeUI.IsFade())
			{
				switch (mode)
				{
				case Mode.Init:
					Initialize();
					break;
				case Mode.NextScene:
					soundManager.SetBgmPlayVolume(1.0f);
					// The gacha top scene is loaded additively and this scene's root destroyed;
					// Invalid keeps later frames from repeating it.
					Application.LoadLevelAdditive(MenuConstants.SCENE_GACHA_TOP);
					Destroy(mainRootObject);
					mode = Mode.Invalid;
					break;
				}
			}
		}

		private void Initialize()
		{
			menuUIInfo = MenuUIInfo.getInstance();
			//	ガチャ画面に遷移した際、設定されてくる全部の値が入ってくる
			gachaResultPacket = menuUIInfo.GachaResult;
			gachaSchedulePacket = menuUIInfo.RunGachaSchedulePacket;
			dispMonsterIconIndex = 0;

			GachaTypeCode gachaType = menuUIInfo.GachaType;
			GameObject go = null;
			switch (gachaSchedulePacket.renderingTypeCode)
			{
			case GachaRenderingTypeCode.NORMAL:
				go = (GameObject)Instantiate(Resources.Load("Prefabs/Gacha01"), Vector3.zero, Quaternion.identity);
				gachaEffectType = GachaEffectType.Normal;
				break;
			case GachaRenderingTypeCode.PREMIER:
				go = (GameObject)Instantiate(Resources.Load("Prefabs/Gacha00"), Vector3.zero, Quaternion.identity);

				// 演出種別を取得
				bool isRarePrefier = false;
				foreach (PlayerMonsterPacket p in gachaResultPacket.addMonsterPacketList)
				{
					MonsterMasterPacket m = MasterDataContainer.GetInstance().MonsterMasterDictionary[p.monsterId];
					if (m.rareCode >= RareCode.RARE_4)
					{
						isRarePrefier = true;
					}
				}
				// Random.Range with ints excludes the upper bound, giving 1 to 100, and the walk
				// picks the first entry whose running sum reaches the roll. With the rare table a
				// roll of 30 passes 5 and 25 and stops at 95, giving HopeDecision. With the normal
				// table a roll of 95 gives HopeNormal.
				int randomed = Random.Range(1, 101);
				int percent = 0;
				if (isRarePrefier)
				{
					foreach (GachaPercentTable table in premierRareEffectTypePercentTable)
					{
						percent += table.percent;
						if (randomed <= percent)
						{
							// 演出種別
							gachaEffectType = table.effectype;                           
							break;
						}
					}
				}
				else
				{
					foreach (GachaPercentTable table in premierNormalEffectTypePercentTable)
					{
						percent += table.percent;
						if (randomed <= percent)
						{
							// 演出種別
							gachaEffectType = table.effectype;
							break;
						}
					}
				}

				break;
			default:
				Debug.LogError("GachaRenderingTypeCode:" + gachaSchedulePacket.renderingTypeCode + " is not supported.");
				break;
			}
			go.transform.parent = panelBaseObject.transform;
			go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			go.transform.localScale = Vector3.one;
			go.name = "GachaPrefab";

			gachaPrefabManager = go.GetComponent<GachaPrefabManager>();
			gachaPrefabManager.GachaRunMng = this;

			// Icons are created in draw order so monsterIconList indexes match
			// addMonsterPacketList. Each monster's detail texture is loaded now under md plus its
			// five-digit id, so id 42 gives md00042.
			foreach (PlayerMonsterPacket monsterPacket in gachaResultPacket.addMonsterPacketList)
			{
				GameObject gachaResultIconGo = (GameObject)Instantiate(partsIcon.gameObject, Vector3.zero, Quaternion.identity);
				MonsterMasterPacket m = MasterDataContainer.GetInstance().MonsterMasterDictionary[monsterPacket.monsterId];
				GachaResultIcon icon = gachaResultIconGo.GetComponent<GachaResultIcon>();
				icon.Init(m, monsterPacket.newBeastiary, monsterPacket.muid);
				gachaResultIconGo.transform.parent = iconGrid.transform;
				gachaResultIconGo.transform.localPosition = new Vector3(0, 0, -50);
				gachaResultIconGo.transform.localScale = Vector3.one;
				monsterIconList.Add(icon);

				string fileName = "md" + monsterPacket.monsterId.ToString("00000");
				resourceManager.LoadAssetBundleData("data/", fileName, 0);
				resourceManager.LoadTexture(string.Empty, fileName, fileName, 0);
			}
			iconGrid.repositionNow = true;
			iconGrid.Reposition();

			// The icon panel is parked at x 3000, and the background and detail are hidden until
			// the end animation brings them back.
			Vector3 panelPos = iconPanel.transform.localPosition;
			panelPos.x = 3000;
			iconPanel.transform.localPosition = panelPos;
			resultBackGroundObject.SetActive(false);
			detailAnimator.gameObject.SetActive(false);

			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);

			// Plays column 0 of the row for the chosen effect type, so HopeDecision plays ready1;
			// OnGachaSwaipe later plays column 1, start3.
			gachaPrefabManager.GachaAnimator.Play(PremierEffectTypeAnimationTable[(int)gachaEffectType, 0]);
			mode = Mode.Ready;

		}

		// ガチャ開始
		public void OnGachaSwaipe()
		{
			// Moving to Start here is what lets OnGachaEndAnimationFinish act later.
			swaipeObject.SetActive(false);
			mode = Mode.Start;
			gachaPrefabManager.GachaAnimator.Play(PremierEffectTypeAnimationTable[(int)gachaEffectType, 1]);
		}

		// ガチャの開始演出終了（要：GachaPrefabManager）
		public void OnGachaStartAnimationFinish()
		{
			// Multi draws always end with end_list; a single draw's ending depends on the effect
			// type, matching OnGachaEndAnimationPlay.
			if (gachaResultPacket.addMonsterPacketList.Count > 1)
			{
				// 複数ガチャ
				gachaPrefabManager.GachaAnimator.Play("end_list");
			}
			else
			{
				// 単発ガチャ
				switch (gachaEffectType)
				{

				case GachaEffectType.NormalDecision:
				case GachaEffectType.HopeDecision:
				case GachaEffectType.Decision:
					gachaPrefabManager.GachaAnimator.Play("end_decision");
					break;
				default:
					gachaPrefabManager.GachaAnimator.Play("end_normal");
					break;
				}
			}
		}

		public void OnGachaEndAnimationFinish()
		{
			// Acts only in Start. Multi draws reveal the first icon and switch to IconList. A
			// single draw shows the detail animation for its one monster, named gachaMonsterDetail
			// plus the rare code number.
			if (mode == Mode.Start)
			{
				if (gachaResultPacket.addMonsterPacketList.Count > 1)
				{
					resultBackGroundObject.SetActive(true);
					iconPanel.alpha = 1;
					Vector3 panelPos = iconPanel.transform.localPosition;
					panelPos.x = 0;
					iconPanel.transform.localPosition = panelPos;
					monsterIconList[dispMonsterIconIndex].Show();
					mode = Mode.IconList;
				}
				else
				{
					MonsterMasterPacket m = MasterDataContainer.GetInstance().MonsterMasterDictionary[gachaResultPacket.addMonsterPacketList[dispMonsterIconIndex].monsterId];
					string fileName = "md" + m.monsterId.ToString("00000");
					resourceManager.ReleaseAssetBundle(fileName);
					detailTexture.mainTexture = resourceManager.GetTexture(fileName);
					detailAnimator.gameObject.SetActive(true);
					detailAnimator.Play("gachaMonsterDetail" + (int)m.rareCode);
				}
			}
		}

		public void OnNewMonsterDetailEffectFinish()
		{
			resultTapObject.SetActive(true);
		}

		/// <summary>
		/// Runs after a new monster's icon reveal: it hides the icon list and shows that monster's
		/// detail, and a tap then continues through OnResultTapEvent.
		/// </summary>
		public void OnNewMonsterIconEffectFinish()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			GachaResultPacket gachaResult = menuUIInfo.GachaResult;
			MonsterMasterPacket m = MasterDataContainer.GetInstance().MonsterMasterDictionary[gachaResult.addMonsterPacketList[dispMonsterIconIndex].monsterId];
			resultBackGroundObject.SetActive(false);
			iconPanel.alpha = 0;
			Vector3 panelPos = iconPanel.transform.localPosition;
			panelPos.x = 3000;
			iconPanel.transform.localPosition = panelPos;

			string fileName = "md" + m.monsterId.ToString("00000");
			resourceManager.ReleaseAssetBundle(fileName);
			detailTexture.mainTexture = resourceManager.GetTexture(fileName);
			detailAnimator.gameObject.SetActive(true);
			detailAnimator.Play("gachaMonsterDetail" + (int)m.rareCode);
		}


		/// <summary>
		/// An already-owned icon needs no detail, so the next icon is revealed directly; after the
		/// last one the list waits for a tap in IconListWait.
		/// </summary>
		public void OnExistMonsterIconEffectFinish()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			GachaResultPacket gachaResult = menuUIInfo.GachaResult;
			++dispMonsterIconIndex;
			if (dispMonsterIconIndex >= gachaResult.addMonsterPacketList.Count)
			{
				mode = Mode.IconListWait;
				resultTapObject.SetActive(true);
			}
			else
			{
				monsterIconList[dispMonsterIconIndex].Show();
			}
		}

		public void OnGachaEndAnimationPlay()
		{
			switch (gachaEffectType)
			{
			case GachaEffectType.NormalDecision:
			case GachaEffectType.HopeDecision:
			case GachaEffectType.Decision:
				gachaPrefabManager.GachaAnimator.Play("end_decision");
				break;
			default:
				gachaPrefabManager.GachaAnimator.Play("end_normal");
				break;
			}
		}

		/// <summary>
		/// In IconListWait a tap ends the gacha; otherwise it closes the current reveal and moves
		/// on. For a single draw, index 0 becomes 1 and reaches the count of 1 while mode is still
		/// Start, so the scene fades out. In IconList the next icon is shown, or after the last one
		/// the detail is hidden and the list waits.
		/// </summary>
		public void OnResultTapEvent()
		{
			switch (mode)
			{
			case Mode.IconListWait:
				// 終了
				mode = Mode.NextScene;
				fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
				break;
			case Mode.ShowMonsterDetailInit:
			case Mode.ShowMonsterDetail:
			case Mode.NextScene:
				// 何もしない
				break;
			default:
				if (monsterIconList.Count > 0)
				{
					monsterIconList[dispMonsterIconIndex].HideMask();
				}
				++dispMonsterIconIndex;
				if (dispMonsterIconIndex >= gachaResultPacket.addMonsterPacketList.Count)
				{
					if (mode == Mode.IconList)
					{
						// アイコン一覧に遷移
						detailAnimator.gameObject.SetActive(false);
						mode = Mode.IconListWait;
					}
					else
					{
						// 終了
						mode = Mode.NextScene;
						fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
						return;
					}
				}
				else
				{
					resultTapObject.SetActive(false);
					detailAnimator.gameObject.SetActive(false);
					monsterIconList[dispMonsterIconIndex].Show();
				}
				resultBackGroundObject.SetActive(true);
				iconPanel.alpha = 1;
				Vector3 panelPos = iconPanel.transform.localPosition;
				panelPos.x = 0;
				iconPanel.transform.localPosition = panelPos;
				break;
			}
		}

		public void OnTapMonsterIcon(long muid)
		{
			// The muid is not used here; tapping an icon in the final list acts like tapping the
			// result area.
			if (mode == Mode.IconListWait)
			{
				OnResultTapEvent();
			}
		}

		public void OnHoldMonsterIcon(long muid)
		{
			if (mode == Mode.IconListWait)
			{
				// An icon whose Init never ran still reports -1 and opens nothing.
				if (muid != -1)
				{
					SoundManager.Instance.PlaySe("se00", false, 1f);

					mode = Mode.ShowMonsterDetailInit;
					selectedMonsterMuId = muid;

					// モンスター詳細画面に推移
					FadeUI fadeUI = CommonUIManager.Instance.FadeUI;
					// The fade's notify target is swapped to this object, and the old one is kept
					// for OnFinishedFadeOut to restore when the detail UI closes.
					bkFadeUINotifyObj = fadeUI.NotifyObj;
					fadeUI.NotifyObj = this.gameObject;
					fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
				}
			}
		}

		public void OnFinishedFadeOut()
		{
			// Handles the two steps of the detail round trip. After the first fade-out the detail
			// UI opens with this object as its notify target. The next call returns to
			// IconListWait, restores the saved notify target and fades in over 0.5 seconds.
			switch (mode)
			{
			case Mode.ShowMonsterDetailInit:
				mode = Mode.ShowMonsterDetail;
				MonsterDetailUI monsterDetailUI = CommonUIManager.Instance.MonsterDetailUI;
				monsterDetailUI.InitializeFromMuId(selectedMonsterMuId);
				monsterDetailUI.NotifyObj = this.gameObject;
				CommonUIManager.Instance.ShowMonsterDetailUI();
				break;
			case Mode.ShowMonsterDetail:
				mode = Mode.IconListWait;
				FadeUI fadeUI = CommonUIManager.Instance.FadeUI;
				fadeUI.NotifyObj = bkFadeUINotifyObj;
				fadeUI.FadeIn(0.5f);
				break;
			}
		}
	}
}
