/*
 * Rotates through the banner items held in a list of BannerPacket, showing them on two stacked
 * UITexture objects and cross-fading between them. Initialize picks the first item as the visible
 * banner and, when a second item exists, turns rotation on. Update then drives bannerFsm with
 * DO_NEXT events, while OnShow and OnChange pick the next item, load it into the hidden texture
 * and start a half-second alpha tween. When the tween ends, Update swaps which texture counts as
 * current and copies the next item's indices and packet over the current ones. Textures load
 * asynchronously through ResourceManager and are polled each frame until ready, and taps pass the
 * current item packet to the UI manager of the active scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Home;
using Gallerex.MonsterDash.Menu.Shop;
using Gallerex.MonsterDash.Menu.Race;
using Gallerex.MonsterDash.Menu.Race.TournamentEntrySelect;
using Gallerex.MonsterDash.Menu.Monster;
using Gallerex.MonsterDash.Menu.Friend;

namespace Gallerex.MonsterDash.Menu.Common {
	/// <summary>
	/// Until Initialize is called, Update returns at once; OnShow, OnChange and OnInitialize have
	/// no callers in this class.
	/// </summary>
	public class Banner : MonoBehaviour {
		// ============================================
		// public (Inspector)
		// ============================================
		public GameObject NotifyObj;
		
		
		// ============================================
		// private (Inspector)
		// ============================================
		[SerializeField] private PlayMakerFSM bannerFsm;
		
		/// <summary>
		/// Front texture slot; Awake makes it fully visible, so it shows the first banner item.
		/// </summary>
		[SerializeField] private GameObject banner1;
		
		/// <summary>
		/// Back texture slot; it starts transparent and receives the next item while banner1 is on
		/// screen, and the two swap roles after each fade.
		/// </summary>
		[SerializeField] private GameObject banner2;
		
		
		// ============================================
		// private List
		// ============================================
		private List<BannerPacket> bannerPacketList;


		// ============================================
		// private bool
		// ============================================
		private bool isInitialized;

		/// <summary>
		/// True when Initialize found at least two banner items; without it the banner never
		/// rotates and OnShow only loads the single item.
		/// </summary>
		private bool isCrossFade;

		/// <summary>
		/// Set by OnChange when the fade starts and cleared by Update once the tween has finished;
		/// while it is set, the timer is not counted down.
		/// </summary>
		private bool isBannerChange;

		/// <summary>
		/// True while banner1's texture has been requested but not yet assigned;
		/// UpdateLoadedTexture polls it and clears it.
		/// </summary>
		private bool isLoadBanner1;

		private bool isLoadBanner2;

		/// <summary>
		/// Set by the tween's finish callback; Update consumes it to complete the swap.
		/// </summary>
		private bool isFinishTween;

		/// <summary>
		/// Set at the end of Initialize so that Update keeps polling loads even when rotation is
		/// off.
		/// </summary>
		private bool isInitialLoad;
		
		
		// ============================================
		// private string 
		// ============================================
		private string banner1TextureName;
		
		/// <summary>
		/// Asset names last requested for each slot, used to poll load state and release the
		/// bundle.
		/// </summary>
		private string banner2TextureName;

		
		
		// ============================================
		// private Enum
		// ============================================
		private enum BANNER_KIND {
			/// <summary>
			/// INVALID marks a slot not yet assigned; nextBannerKind stays INVALID when only one
			/// banner item exists.
			/// </summary>
			INVALID = -1,
			BANNER_1,
			BANNER_2,	
		}


		/// <summary>
		/// The slot currently visible; it alternates between BANNER_1 and BANNER_2 after each
		/// completed fade.
		/// </summary>
		private BANNER_KIND currentBannerKind = BANNER_KIND.INVALID;

		/// <summary>
		/// The hidden slot, or INVALID with a single banner; Update flips it together with
		/// currentBannerKind.
		/// </summary>
		private BANNER_KIND nextBannerKind = BANNER_KIND.INVALID;


		// ============================================
		// private int
		// ============================================
		private int currentBannerIndex = -1;
		
		/// <summary>
		/// Index into bannerPacketList of the next item, computed in OnShow and copied to
		/// currentBannerIndex after the fade.
		/// </summary>
		private int nextBannerIndex = -1;

		/// <summary>
		/// Index of the visible item within the bannerItemPacketList of the packet at
		/// currentBannerIndex.
		/// </summary>
		private int currentBannerItemIndex = -1;
		
		private int nextBannerItemIndex = -1;
		
		/// <summary>
		/// Model ids become texture names; this one is set only by Initialize and is read when
		/// rotation is off.
		/// </summary>
		private int currentBannerModelId = -1;

		private int nextBannerModelId = -1;


		// ============================================
		// private instance
		// ============================================
		private ResourceManager resMng;

		/// <summary>
		/// The visible item, handed to the scene's UI manager on tap.
		/// </summary>
		private BannerItemPacket currentBannerItemPacket;

		/// <summary>
		/// Item loaded into the hidden slot by OnShow; it becomes current after the fade.
		/// </summary>
		private BannerItemPacket nextBannerItemPacket;


		// ============================================
		// private instance
		// ============================================
		private EventDelegate onFinished;





		/// <summary>
		/// Seconds left before the next fade; OnShow sets it to 5 and Update counts it down by
		/// Time.deltaTime.
		/// </summary>
		private float timer;





		// ============================================
		// private 
		// ============================================
		void Awake() {
			resMng = Singleton<ResourceManager>.Instance;

			// These alphas match currentBannerKind starting as BANNER_1, and OnTapBanner needs one
			// texture at alpha 1 to accept taps.
			banner1.GetComponent<UITexture>().alpha = 1.0f;
			banner2.GetComponent<UITexture>().alpha = 0.0f;
		}





		void Update() {
			if (!isInitialized) {
				return;
			}

			// The FSM is moved out of its Initialize state only after the banner data has been
			// set.
			if (bannerFsm.Fsm.ActiveStateName.Equals ("Initialize")) {
				bannerFsm.Fsm.Event("DO_NEXT");
				return;
			}

			if (isCrossFade) {
				// **********************
				// 自動遷移中にタップされた時
				// **********************
				if (isBannerChange) {
					// クロスフェード完了したとき
					if (isFinishTween) {
						// Both flags are cleared first so the swap below runs only once per fade.
						isBannerChange = false;
						isFinishTween = false;


						// カレントを現在のものに更新
						if (currentBannerKind == BANNER_KIND.BANNER_1) {
							// 1 => 2
							currentBannerKind = BANNER_KIND.BANNER_2;
							
							// 次の画像が既に読込されている場合
							if (nextBannerKind != BANNER_KIND.INVALID) {
								// With a second banner, the hidden slot becomes the one that just
								// faded out.
								nextBannerKind = BANNER_KIND.BANNER_1;
							}
						}
						else if (currentBannerKind == BANNER_KIND.BANNER_2) {
							// 2 => 1
							currentBannerKind = BANNER_KIND.BANNER_1;

							// 次の画像が既に読込されている場合
							if (nextBannerKind != BANNER_KIND.INVALID) {
								nextBannerKind = BANNER_KIND.BANNER_2;
							}
						}
						

						// カレント情報を変更
						currentBannerIndex = nextBannerIndex;
						// Only indices and the packet are copied; the texture already sits in the
						// slot that is now current.
						currentBannerItemIndex = nextBannerItemIndex;
						currentBannerItemPacket = nextBannerItemPacket;


						// Sent after the swap, so whatever runs next reads the updated current
						// kind and indices.
						bannerFsm.Fsm.Event("DO_NEXT");
					}
				}
				else {
					// The hidden slot's texture may still be loading while the current banner is
					// shown, so it is polled every frame.
					UpdateLoadedTexture();

					// アニメタイマー更新
					timer -= Time.deltaTime;
					// 画面経過後、クロスフェード
					if (timer <= 0.0f) {
						// DO_NEXT is sent on each frame once the timer has run out, until OnChange
						// sets isBannerChange.
						bannerFsm.Fsm.Event("DO_NEXT");
					}
				}
			}


			// ********************
			// 起動時画像読込
			// ********************
			if (isInitialLoad) {
				// With rotation on, this is a second poll in the same frame; a cleared flag makes
				// it skip.
				UpdateLoadedTexture ();

				if (!isLoadBanner1 && !isLoadBanner2) {
					isInitialLoad = false;
				}
			}
		}





		// ============================================
		// private 
		// ============================================
		/// <summary>
		/// バナー用読込済みテクスチャの設定を行い、アセットバンドルを破棄する
		/// </summary>
		private void UpdateLoadedTexture() {
			// 非同期読込完了したテクスチャをテクスチャに設定
			if (isLoadBanner1) {
				// An empty name means nothing was requested, so the flag is dropped instead of
				// polling.
				if (!string.IsNullOrEmpty(banner1TextureName)) {
					// Until ResourceManager reports END, the slot stays blank and the check
					// repeats next frame.
					if (resMng.GetLoadState(banner1TextureName) == ResourceManager.LoadState.END) {
						banner1.GetComponent<UITexture>().mainTexture = resMng.GetTexture(banner1TextureName);
						// テクスチャ読込用アセットバンドルを破棄
						resMng.ReleaseAssetBundle(banner1TextureName);
						isLoadBanner1 = false;
					}
				}
				else {
					isLoadBanner1 = false;
				}
			}
			
			
			if (isLoadBanner2) {
				if (!string.IsNullOrEmpty(banner2TextureName)) {
					if (resMng.GetLoadState(banner2TextureName) == ResourceManager.LoadState.END) {
						banner2.GetComponent<UITexture>().mainTexture = resMng.GetTexture(banner2TextureName);
						// テクスチャ読込用アセットバンドルを破棄
						resMng.ReleaseAssetBundle(banner2TextureName);
						isLoadBanner2 = false;
					}
				}
				else {
					isLoadBanner2 = false;
				}
			}

			
			// Initial loading counts as finished once neither slot is pending.
			if (!isLoadBanner1 && !isLoadBanner2) {
				isInitialLoad = false;
			}
		}
		
		
		
		
		
		/// <summary>
		/// バナーを初期化する。
		/// </summary>
		/// <description>
		/// バナーの情報を設定する。
		/// </description>
		public void Initialize(List<BannerPacket> bannerPacketList) {
			// The caller's list is stored as is; OnShow indexes into it later.
			this.bannerPacketList = bannerPacketList;


			// ******************
			// バナー情報を取得
			// ******************
			Debug.Log("bannerPacketList.Count [" + bannerPacketList.Count + "]");
			// Scans packets in order for the first two items. With packet 0 holding one item and
			// packet 1 holding three, (0,0) becomes current, packet 1's first item becomes next,
			// and the loop breaks after packet 1.
			int idxBannerPacket = 0;
			// isCrossFade also serves as the stop signal for the outer loop.
			isCrossFade = false;
			foreach (BannerPacket packet in bannerPacketList) {
				int bannerId = packet.bannerId;
				int idxBannerItemPacket = 0;

				List<BannerItemPacket> bannerItemPacketList = packet.bannerItemPacketList;
				DisplayLocationCode displayLocationCode = packet.displayLocationCode;
				
				foreach (BannerItemPacket itemPacket in bannerItemPacketList) {
					int itemBannerId = itemPacket.bannerId;
					int modelId = itemPacket.modelId;
					TransViewCode transViewCode = itemPacket.transViewCode;
					int transViewStageId = itemPacket.transViewStageId;
					int transViewGachaId = itemPacket.transViewGachaId;
					string transViewUrl = itemPacket.transViewUrl;
					
					// 1枚目
					if (currentBannerKind == BANNER_KIND.INVALID) {
						// First item found: it goes to the front slot, and its position is
						// recorded for OnShow.
						currentBannerIndex = idxBannerPacket;
						currentBannerItemIndex = idxBannerItemPacket;
						currentBannerModelId = modelId;
						currentBannerKind = BANNER_KIND.BANNER_1;
						currentBannerItemPacket = itemPacket;
					}
					// 2枚目
					else if (currentBannerKind != BANNER_KIND.INVALID && nextBannerKind == BANNER_KIND.INVALID) {
						// Second item found: only its model id is kept, for the preload below;
						// OnShow computes its indices again.
						nextBannerModelId = modelId;
						nextBannerKind = BANNER_KIND.BANNER_2;
						isCrossFade = true;
					}

					// Items after the second still pass through the inner loop but match neither
					// branch.
					idxBannerItemPacket++;
				}
				if (isCrossFade) {
					break;
				}

				idxBannerPacket++;
			}

			// 有りの場合
			if (currentBannerKind != BANNER_KIND.INVALID) {
				LoadBannerTexture(currentBannerKind, currentBannerModelId);
			}

			if (nextBannerKind != BANNER_KIND.INVALID) {
				LoadBannerTexture(nextBannerKind, nextBannerModelId);
			}
			
			// Set even for an empty list; the first poll then finds no flag set and clears it.
			isInitialLoad = true;
			isInitialized = true;
		}
		
		
		
		
		
		
		
		
		
		// ============================================
		// private fsm-event 
		// ============================================
		/// <summary>
		/// FSM 初期化。
		/// </summary>
		private void OnInitialize() {
		}





		/// <summary>
		/// FSM 表示。
		/// </summary>
		/// <description>
		/// バナー画像を読み込み、一定時間表示する。
		/// </description>
		private void OnShow() {
			if (isCrossFade) {
				// 一定時間経過で切り替えるようにタイマーをセット
				timer = 5.0f;
				
				// Steps to the following item, wrapping to the next packet, and from the last
				// packet back to packet 0. With two packets of two items each, (0,1) goes to (1,0)
				// and (1,1) goes to (0,0).
				nextBannerIndex = currentBannerIndex;
				nextBannerItemIndex = currentBannerItemIndex + 1;
				if (nextBannerItemIndex >= bannerPacketList[currentBannerIndex].bannerItemPacketList.Count) {
					nextBannerItemIndex = 0;

					//　maxのとき
					if ( nextBannerIndex >= bannerPacketList.Count - 1 ) {
						nextBannerIndex = 0;
					}
					else {
						nextBannerIndex = currentBannerIndex + 1;
					}
				}
				Debug.Log("nextBannerIndex:" + nextBannerIndex + ", nextBannerItemIndex:" + nextBannerItemIndex);

				BannerItemPacket packet = bannerPacketList[nextBannerIndex].bannerItemPacketList[nextBannerItemIndex];

				int modelId = packet.modelId;


				// The item goes into whichever slot is hidden; if its texture was loaded before,
				// LoadBannerTexture assigns it at once.
				if (currentBannerKind == BANNER_KIND.BANNER_1) {
					LoadBannerTexture(BANNER_KIND.BANNER_2, modelId);
				}
				else if (currentBannerKind == BANNER_KIND.BANNER_2) {
					LoadBannerTexture(BANNER_KIND.BANNER_1, modelId);
				}

				// Stored now, but Update makes it current only after the fade.
				nextBannerItemPacket = packet;
			}
			else {
				// With a single banner, the front slot is just loaded again with that item and the
				// timer is not used.
				LoadBannerTexture(BANNER_KIND.BANNER_1, currentBannerModelId);
			}
		}






		/// <summary>
		/// FSM 変更。
		/// </summary>
		/// <description>
		/// バナー画像を切り替える。
		/// </description>
		private void OnChange() {
			// tweenアニメーション実行	
			if (currentBannerKind == BANNER_KIND.BANNER_1) {
				// The outgoing slot fades to alpha 0 and the incoming one to 1 over 0.5 s; only
				// the incoming tween reports completion, which Update waits for through
				// isFinishTween.
				TweenAlpha.Begin(banner1, 0.5f, 0.0f);
				TweenAlpha.Begin(banner2, 0.5f, 1.0f).SetOnFinished(OnFinishedTween);
			}
			else if (currentBannerKind == BANNER_KIND.BANNER_2) {
				TweenAlpha.Begin(banner1, 0.5f, 1.0f).SetOnFinished(OnFinishedTween);
				TweenAlpha.Begin(banner2, 0.5f, 0.0f);
			}

			// Stops the timer countdown in Update until the swap is done.
			isBannerChange = true;
		}






		// ============================================
		// public (Inspector)
		// ============================================
		public void OnTapBanner() {
			// アニメ中タップさせない
			if ( banner1.GetComponent<UITexture>().alpha < 1.0f && banner2.GetComponent<UITexture>().alpha < 1.0f ) {
				// During a fade both alphas are below 1, so taps are ignored; at rest one slot is
				// at 1.
				return;
			}

			
			// NotifyObj only gates the dispatch; the target is chosen from the current scene.
			if (NotifyObj != null) {
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				SceneNameDefine.SCENE sceneNameKind = menuUIInfo.NowScene;
				// Each case gives the visible item to that scene's UI manager singleton before
				// calling its OnTapBanner, so the manager reads the packet set here.
				switch (sceneNameKind) {
				// Home
				case SceneNameDefine.SCENE.MENU_HOME :
					HomeUIManager homeUIManager = HomeUIManager.Instance;
					homeUIManager.currentBannerItemPacket = this.currentBannerItemPacket;
					homeUIManager.OnTapBanner();
					break;
					
				// Race TOP 
				case SceneNameDefine.SCENE.MAIN_RACE_TOP :
					RaceTopUIManager raceTopUIManager = RaceTopUIManager.Instance;
					raceTopUIManager.currentBannerItemPacket = this.currentBannerItemPacket;
					raceTopUIManager.OnTapBanner();
					break;
					
				// Monster Top 
				case SceneNameDefine.SCENE.MENU_MONSTER :
					MonsterTopManager monsterTopManager = MonsterTopManager.Instance;
					monsterTopManager.currentBannerItemPacket = this.currentBannerItemPacket;
					monsterTopManager.OnTapBanner();
					break;
					
				// Shop
				case SceneNameDefine.SCENE.MENU_SHOP :
					ShopUIManager shopManager = ShopUIManager.Instance;
					shopManager.currentBannerItemPacket = this.currentBannerItemPacket;
					shopManager.OnTapBanner();
					break;
					
				// Friend
				case SceneNameDefine.SCENE.MENU_FRIEND :
					FriendUIManager friendManager = FriendUIManager.Instance;
					friendManager.currentBannerItemPacket = this.currentBannerItemPacket;
					friendManager.OnTapBanner();
					break;
					
				// Race Tournament Entry Select 
				case SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_ENTRY_SELECT :
					RaceTournamentEntrySelectUIManager raceTournamentEntrySelectUIManager = RaceTournamentEntrySelectUIManager.Instance;
					raceTournamentEntrySelectUIManager.currentBannerItemPacket = this.currentBannerItemPacket;
					raceTournamentEntrySelectUIManager.OnTapBanner();
					break;
					
				// Default
				default :
					// Scenes without a case only log a warning, and the tap is dropped.
					Debug.LogWarning("Banner: Scene UIManager is not set.");
					break;
				}
			}
		}




		
		
		
		// ============================================
		// private 
		// ============================================
		/// <summary>
		/// バナー用テクスチャの読込みを行う
		/// </summary>
		/// <param name="bannerKind">バナー区分  BANNER_1: 表（初回） BANNER_2:  裏（切替時）。</param>
		/// <param name="modelId">モデルID。</param>
		private void LoadBannerTexture(BANNER_KIND bannerKind, int modelId) {
			// Covers a call made before Awake has set the field.
			if (resMng == null) {
				resMng = Singleton<ResourceManager>.Instance;
			}

			// The name is bn plus the model id padded to five digits; model id 42 gives bn00042.
			string textureName = "bn" + string.Format("{0:D5}", modelId);
			
			if (bannerKind == BANNER_KIND.BANNER_1) {
				// Bannerのテクスチャ名称を変更
				banner1TextureName = textureName;
				// The local UITexture shadows the banner1 field, which is reached through this.
				UITexture banner1 = this.banner1.GetComponent<UITexture> ();
				// 過去に取得したテクスチャの場合
				if (resMng.GetLoadState (banner1TextureName) == ResourceManager.LoadState.END) {
					// A texture loaded earlier is used at once, no poll is set up, and no bundle
					// is released here.
					banner1.mainTexture = resMng.GetTexture (banner1TextureName);
					isLoadBanner1 = false;
				} else {
					// Otherwise the bundle and texture loads are started, and the slot is blanked
					// until UpdateLoadedTexture assigns the result.
					resMng.LoadAssetBundleData ("data/", banner1TextureName, 0);
					resMng.LoadTexture (string.Empty, banner1TextureName, banner1TextureName, 0);
					banner1.mainTexture = null;
					isLoadBanner1 = true;
				}
			}
			else if (bannerKind == BANNER_KIND.BANNER_2) {
				// Bannerのテクスチャ名称を変更
				banner2TextureName = textureName;
				UITexture banner2 = this.banner2.GetComponent<UITexture>();
				// 過去に取得したテクスチャの場合
				if (resMng.GetLoadState(banner2TextureName) == ResourceManager.LoadState.END) {
					banner2.mainTexture = resMng.GetTexture(banner2TextureName);
					isLoadBanner2 = false;
				}
				else {
					resMng.LoadAssetBundleData("data/", banner2TextureName, 0);
					resMng.LoadTexture(string.Empty, banner2TextureName, banner2TextureName, 0);
					banner2.mainTexture = null;
					isLoadBanner2 = true;
				}
			}
		}
		
		
		
		
		
		/// <summary>
		/// tweenアニメーションが終了した時に呼ばれるメソッド
		/// </summary>
		private void OnFinishedTween() {
			// Raised only by the incoming banner's tween, as set up in OnChange.
			isFinishTween = true;
		}
	}
}
