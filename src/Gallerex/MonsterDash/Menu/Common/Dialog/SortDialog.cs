/*
 * Runs a sort-and-filter dialog shared by four list screens (helper, monster, friend and
 * beastiary), each with its own sort-kind enum and its own saved settings in the MenuUIInfo
 * singleton. Initialize copies the chosen screen's saved sort kind, all-attribute flag and
 * attribute list into working fields. Taps then edit only that working state through OnTapProc,
 * which calls UpdateBtnInfo to redraw the checkboxes, the OK button and the sort-condition
 * buttons. Only an OK tap writes the working state back to MenuUIInfo before handing the tap to
 * CommonDialog. Taps are ignored until CompleteOpenHandler sets MenuUIInfo.IsButtonTapEnabled, and
 * Update hides the OK button while the dialog is scaled below 0.8.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.Player;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.ViewItem.Common.Sprite;

namespace Gallerex.MonsterDash.Menu.Common.Dialog
{
	public class SortDialog : CommonDialog
	{
        /// <summary>
        /// チェックボックスチェック済み
        /// </summary>
        const string SPRITE_NAME_SORT_CHECK_BOX_ON  = "SortCheckBox_On";

        /// <summary>
        /// チェックボックス未チェック
        /// </summary>
        const string SPRITE_NAME_SORT_CHECK_BOX_OFF = "SortCheckBox_Off";

        /// <summary>
        /// ソート条件ボタン選択中
        /// </summary>
        const string SPRITE_NAME_SORT_ON            = "Sort_On";

        /// <summary>
        /// ソート条件ボタン未選択
        /// </summary>
        const string SPRITE_NAME_SORT_OFF           = "Sort_Off";

		/// <summary>
		/// Selects which list screen the dialog serves, and with it which condition field, lookup
		/// table and MenuUIInfo settings are read and written.
		/// </summary>
		public enum SORT_DIALOG_KIND
		{
            /// <summary>
            /// Zero is the field default, so before Initialize runs the kind is INVALID and every
            /// kind-specific branch in this class is skipped.
            /// </summary>
            INVALID = 0,
			HELPER,
			MONSTER,
			FRIEND,
			BEASTIARY,
		}

		/// <summary>
		/// Default layout values for the dialog, exposed as public constants for other code to
		/// read.
		/// </summary>
		public const int DEFAULT_POSITION_Y = 200;

		public const int DEFAULT_WIDTH = 608;

		public const int DEFAULT_HEIGHT = 520;

        /// <summary>
        /// Set only by Initialize; every later branch in OnTapProc and UpdateBtnInfo switches on
        /// it.
        /// </summary>
        SORT_DIALOG_KIND sortDialogKind;

        /// <summary>
        /// Becomes true in CompleteOpenHandler, once the open has finished.
        /// </summary>
        public bool isDialogOpen;

        /// <summary>
        /// Cleared by Initialize and set by any attribute or sort-condition tap. It stays true even
        /// if a later tap undoes the change, so it means "something was tapped", not "the settings
        /// differ".
        /// </summary>
        public bool isSortConditionUpdate;

        /// <summary>
        /// Element 0 must be the all-attributes checkbox, followed by one checkbox per attribute in
        /// AttributeTypeCode order starting at FIRE. UpdateBtnInfo derives each attribute code from
        /// the element's index.
        /// </summary>
        [SerializeField]
        private GameObject[] checkBtnObjList;

        /// <summary>
        /// Repositioned at the end of UpdateBtnInfo, so the visible condition buttons close up
        /// around the hidden ones.
        /// </summary>
        [SerializeField]
        private UIGrid      sortConditionGrid;

        /// <summary>
        /// Every sort-condition button. Inactive ones are skipped when redrawing, and the rest are
        /// matched to sort kinds through their ButtonName text.
        /// </summary>
        [SerializeField]
        private GameObject[] conditionBtnObjList;

        /// <summary>
        /// These condition buttons apply only to some kinds. UpdateBtnInfo shows or hides each of
        /// them per kind.
        /// </summary>
        [SerializeField]
        private GameObject muIdBtnObj;

        [SerializeField]
        private GameObject monsterIdBtnObj;

        [SerializeField]
        private GameObject playerRankBtnObj;

        [SerializeField]
        private GameObject lastPlayBtnObj;

        [SerializeField]
        private GameObject dashValueBtnObj;

        [SerializeField]
        private GameObject playerLevelBtnObj;

        [SerializeField]
        private GameObject okBtnObj;

        /// <summary>
        /// The dialog's own working copy of the selected attributes. Initialize builds a new list
        /// and adds the saved items one by one, so toggling edits this list rather than the saved
        /// one until OK.
        /// </summary>
        private List<AttributeTypeCode> attributeTypeCodeList;

        /// <summary>
        /// Only the field that matches sortDialogKind is read or written. The other three keep
        /// whatever values they last had.
        /// </summary>
        PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND   helperSortCondition;

        PlayerMonsterPacketComparer.MONSTER_SORT_KIND       monsterSortCondition;

        MonsterBeastiaryComparer.MONSTER_SORT_KIND          monsterBeastiarySortCondition;

        PlayerSnapshotPacketComparer.MONSTER_SORT_KIND      friendSortCondition;

        /// <summary>
        /// 属性ソート用Dictionaryの生成
        /// </summary>
        private Dictionary<string, AttributeTypeCode> attributeTypeDic =  new Dictionary<string, AttributeTypeCode>()
        { 
            {"1_1_FireCheck"    , AttributeTypeCode.FIRE},
            {"1_2_WaterCheck"   , AttributeTypeCode.WATER},
            {"1_3_WoodCheck"    , AttributeTypeCode.WOOD},
            {"1_4_EarthCheck"   , AttributeTypeCode.EARTH},
            {"1_5_MetalCheck"   , AttributeTypeCode.METAL},
            {"1_6_LightCheck"   , AttributeTypeCode.LIGHT},
            {"1_7_DarkCheck"    , AttributeTypeCode.DARK},
        };

        /// <summary>
        /// 属性全選択フラグ
        /// </summary>
        private bool isSortDialogAttributeAllCheck = true;

        /// <summary>
        /// Maps a tapped button's name to a sort kind for the MONSTER list. OnTapProc indexes it
        /// directly, so a button name missing here throws KeyNotFoundException if it is tapped in
        /// that mode.
        /// </summary>
        private Dictionary<string, PlayerMonsterPacketComparer.MONSTER_SORT_KIND> 
        monsterSortConditionDic = new Dictionary<string, PlayerMonsterPacketComparer.MONSTER_SORT_KIND>()
        { 
            {"AttributeBtn"     , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ATTRIBUTE},
            {"RarityBtn"        , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.RARITY},
            {"SpeedBtn"         , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.SPEED},
            {"StaminaBtn"       , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.STAMINA},
            {"PropertyBtn"      , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL},
            {"LeaderSkillBtn"   , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL},
            {"ActionSkillBtn"   , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL},
            {"MuIdBtn"          , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.MUID},
            {"DashValueBtn"     , PlayerMonsterPacketComparer.MONSTER_SORT_KIND.DASH_VALUE},
        };

        /// <summary>
        /// Same button-to-kind table for the HELPER list. It has the same keys as the monster table
        /// but uses the helper comparer's enum.
        /// </summary>
        private Dictionary<string, PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND> 
        helperSortConditionDic = new Dictionary<string, PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND>()
        { 
            {"AttributeBtn"     , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ATTRIBUTE},
            {"RarityBtn"        , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.RARITY},
            {"SpeedBtn"         , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.SPEED},
            {"StaminaBtn"       , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.STAMINA},
            {"PropertyBtn"      , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL},
            {"LeaderSkillBtn"   , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL},
            {"ActionSkillBtn"   , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL},
            {"MuIdBtn"          , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.MUID},
            {"DashValueBtn"     , PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.DASH_VALUE},
        };

        /// <summary>
        /// The FRIEND table omits MuIdBtn and adds player rank, last play and player level, which
        /// match the extra buttons UpdateBtnInfo shows for this kind.
        /// </summary>
        private Dictionary<string, PlayerSnapshotPacketComparer.MONSTER_SORT_KIND> 
        friendSortConditionDic = new Dictionary<string, PlayerSnapshotPacketComparer.MONSTER_SORT_KIND>()
        { 
            {"AttributeBtn"     , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ATTRIBUTE},
            {"RarityBtn"        , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.RARITY},
            {"SpeedBtn"         , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.SPEED},
            {"StaminaBtn"       , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.STAMINA},
            {"PropertyBtn"      , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL},
            {"LeaderSkillBtn"   , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL},
            {"ActionSkillBtn"   , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL},
            {"PlayerRankBtn"    , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PLAYER_RANK},
            {"LastPlayBtn"      , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LAST_PLAY},
            {"DashValueBtn"     , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.DASH_VALUE},
            {"PlayerLevelBtn"   , PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PLAYER_LEVEL},
        };

        /// <summary>
        /// The BEASTIARY table uses MonsterIdBtn and has no MUID or dash-value entry, which matches
        /// the buttons shown for this kind.
        /// </summary>
        private Dictionary<string, MonsterBeastiaryComparer.MONSTER_SORT_KIND> 
        monsterBeastiarySortConditionDic = new Dictionary<string, MonsterBeastiaryComparer.MONSTER_SORT_KIND>()
        { 
            {"AttributeBtn"     , MonsterBeastiaryComparer.MONSTER_SORT_KIND.ATTRIBUTE},
            {"RarityBtn"        , MonsterBeastiaryComparer.MONSTER_SORT_KIND.RARITY},
            {"SpeedBtn"         , MonsterBeastiaryComparer.MONSTER_SORT_KIND.SPEED},
            {"StaminaBtn"       , MonsterBeastiaryComparer.MONSTER_SORT_KIND.STAMINA},
            {"PropertyBtn"      , MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL},
            {"LeaderSkillBtn"   , MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL},
            {"ActionSkillBtn"   , MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL},
            {"MonsterIdBtn"     , MonsterBeastiaryComparer.MONSTER_SORT_KIND.MONSTER_ID},
        };

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
            // Initialize sets the scale to zero, so the OK button stays hidden while the open
            // animation grows the dialog and reappears once the x scale reaches 0.8. It is also
            // hidden again as a closing animation shrinks the dialog.
            if (this.gameObject.transform.localScale.x >= 0.8f)
            {
                okBtnObj.SetActive(true);
            }
            else
            {
                okBtnObj.SetActive(false);
            }
        }

		/// <summary>
		/// Must be called before the dialog opens. It loads the saved settings for the given kind
		/// and draws the initial button states; an INVALID kind loads nothing and leaves an empty
		/// attribute list.
		/// </summary>
		public void Initialize( SORT_DIALOG_KIND kind )
		{
            this.sortDialogKind = kind;
            // Starts each opening with no pending change, regardless of the previous session.
            isSortConditionUpdate = false;
            gameObject.SetActive(true);
            // Collapses the dialog to zero scale so that an open animation can grow it. Until the
            // scale reaches 0.8, Update keeps the OK button hidden.
            this.gameObject.transform.localScale = Vector3.zero;
            Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();

            // A fresh list is built on every Initialize, so edits that were abandoned without OK
            // are dropped the next time the dialog opens.
            this.attributeTypeCodeList = new List<AttributeTypeCode>();
            if (this.sortDialogKind == SORT_DIALOG_KIND.HELPER)
            {
                this.helperSortCondition = menuUIInfo.HelperMonsterSortKind;
                // The all-attributes flag and the attribute list are loaded together per kind.
                // With the flag on, the list is kept and shown but does not stop the OK button.
                this.isSortDialogAttributeAllCheck = menuUIInfo.IsHelperSortDialogAttributeAllCheck;
			    foreach (AttributeTypeCode itemAttributeTypeCode in menuUIInfo.HelperAttributeTypeCodeList)
			    {
                    this.attributeTypeCodeList.Add(itemAttributeTypeCode);
			    }
            }
            else if (this.sortDialogKind == SORT_DIALOG_KIND.MONSTER)
            {
                this.monsterSortCondition = menuUIInfo.MonsterSortKind;
                this.isSortDialogAttributeAllCheck = menuUIInfo.IsMonsterSortDialogAttributeAllCheck;
			    foreach (AttributeTypeCode itemAttributeTypeCode in menuUIInfo.MonsterAttributeTypeCodeList)
			    {
                    this.attributeTypeCodeList.Add(itemAttributeTypeCode);
			    }
            }
            else if (this.sortDialogKind == SORT_DIALOG_KIND.FRIEND)
            {
                this.friendSortCondition = menuUIInfo.FriendSortKind;
                this.isSortDialogAttributeAllCheck = menuUIInfo.IsFriendSortDialogAttributeAllCheck;
			    foreach (AttributeTypeCode itemAttributeTypeCode in menuUIInfo.FriendAttributeTypeCodeList)
			    {
                    this.attributeTypeCodeList.Add(itemAttributeTypeCode);
			    }
            }
            else if (this.sortDialogKind == SORT_DIALOG_KIND.BEASTIARY)
            {
                this.monsterBeastiarySortCondition = menuUIInfo.MonsterBeastiarySortKind;
                // The beastiary kind stores its settings under the MonsterMaster names in
                // MenuUIInfo, not the Beastiary name used for its sort kind.
                this.isSortDialogAttributeAllCheck = menuUIInfo.IsMonsterMasterSortDialogAttributeAllCheck;
			    foreach (AttributeTypeCode itemAttributeTypeCode in menuUIInfo.MonsterMasterAttributeTypeCodeList)
			    {
                    this.attributeTypeCodeList.Add(itemAttributeTypeCode);
			    }
            }
            // First draw of the buttons. UpdateBtnInfo skips the OK button while it is inactive,
            // so its enabled state may only be set by the second call in CompleteOpenHandler.
            UpdateBtnInfo();
		}

		/// <summary>
		/// Called once the open transition has finished. It enables taps for the whole menu, marks
		/// the dialog open and redraws, so the OK button's enabled state is applied now that Update
		/// has made it active.
		/// </summary>
		public void CompleteOpenHandler()
		{
            Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;
            this.isDialogOpen = true;
            UpdateBtnInfo();
		}

		/// <summary>
		/// Notifies the parent object after the close has finished. Unity's SendMessage looks for
		/// an OnClosedSortDialog method on that object's components; with default options it logs
		/// an error if no component has one.
		/// </summary>
		public void CompleteCloseHandler()
		{
			if ((null != this.DialogParentObj))
			{
				this.DialogParentObj.SendMessage("OnClosedSortDialog");
			}
		}

		/// <param name="btnName"></param>
		public new void OnTapProc(ButtonName btnName)
		{
			string btnNameTxt = btnName.getButtonName();
			var menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();

            Debug.Log("SortDialog.OnTapProc() : " + "btnName [" + btnNameTxt + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // Taps that arrive before CompleteOpenHandler has enabled them, or while MenuUIInfo
            // has them disabled, change nothing.
            if (false == menuUIInfo.IsButtonTapEnabled) { return; }

			switch (btnNameTxt)
			{
				// OK saves the working settings for the current kind into MenuUIInfo, then passes
				// the tap to CommonDialog's own handling. The OK button is disabled by
				// UpdateBtnInfo whenever no attribute is selected and the all-attributes flag is
				// off.
				case "OKBtn":

                    if (this.sortDialogKind == SORT_DIALOG_KIND.HELPER)
                    {
                        menuUIInfo.IsHelperSortDialogAttributeAllCheck = isSortDialogAttributeAllCheck;
                        menuUIInfo.HelperMonsterSortKind = this.helperSortCondition;
                        menuUIInfo.HelperAttributeTypeCodeList = attributeTypeCodeList;
                    }

                    // This check starts a separate if-chain from the HELPER one above; at most one
                    // of the four kinds matches, so only one set of settings is written.
                    if (this.sortDialogKind == SORT_DIALOG_KIND.MONSTER)
                    {
                        menuUIInfo.IsMonsterSortDialogAttributeAllCheck = isSortDialogAttributeAllCheck;
                        menuUIInfo.MonsterSortKind = this.monsterSortCondition;
                        menuUIInfo.MonsterAttributeTypeCodeList = attributeTypeCodeList;
                    }
                    else if (this.sortDialogKind == SORT_DIALOG_KIND.FRIEND)
                    {
                        menuUIInfo.IsFriendSortDialogAttributeAllCheck = isSortDialogAttributeAllCheck;
                        menuUIInfo.FriendSortKind = this.friendSortCondition;
                        menuUIInfo.FriendAttributeTypeCodeList = attributeTypeCodeList;
                    }
                    else if (this.sortDialogKind == SORT_DIALOG_KIND.BEASTIARY)
                    {
                        menuUIInfo.IsMonsterMasterSortDialogAttributeAllCheck = isSortDialogAttributeAllCheck;
                        menuUIInfo.MonsterBeastiarySortKind = this.monsterBeastiarySortCondition;
                        menuUIInfo.MonsterMasterAttributeTypeCodeList = attributeTypeCodeList;
                    }
					base.OnTapProc(btnName);
					break;

				// Flips the all-attributes flag without touching the individual attribute list.
				// Turning the flag off therefore reveals whatever attributes were already
				// selected.
				case "1_0_AllCheck":
                    SoundManager.Instance.PlaySe("se03", false);
                    if (isSortDialogAttributeAllCheck)
                    {
                        isSortDialogAttributeAllCheck = false;
                    }
                    else
                    {
                        isSortDialogAttributeAllCheck = true;
                    }
                    this.isSortConditionUpdate = true;
                    UpdateBtnInfo();
                    break;

				case "1_1_FireCheck":
				case "1_2_WaterCheck":
				case "1_3_WoodCheck":
				case "1_4_EarthCheck":
				case "1_5_MetalCheck":
				case "1_6_LightCheck":
				case "1_7_DarkCheck":
                    SoundManager.Instance.PlaySe("se03", false);
                    // Tapping any single attribute leaves "all" mode. With the flag off, only the
                    // listed attributes count, and the OK button needs at least one of them.
                    if (isSortDialogAttributeAllCheck==true)
                    {
                        isSortDialogAttributeAllCheck = false;
                    }
                    // The case labels and attributeTypeDic share the same seven keys, so this
                    // lookup always finds the tapped name.
                    AttributeTypeCode typeCode = this.attributeTypeDic[btnNameTxt];
					Debug.Log("typeCode ["+typeCode+"]");
					// Toggles membership. Example: the list is [FIRE, WATER] and FireCheck is
					// tapped, giving [WATER]; tapping it again gives [WATER, FIRE]. Order follows
					// the taps, and a code is never added twice.
					if (attributeTypeCodeList.Contains(typeCode))
					{
						attributeTypeCodeList.Remove(typeCode);
					}
					else
					{
						attributeTypeCodeList.Add(typeCode);
					}
                    this.isSortConditionUpdate = true;
                    UpdateBtnInfo();
					break;

				case "AttributeBtn":
				case "RarityBtn":
				case "SpeedBtn":
				case "StaminaBtn":
				case "PropertyBtn":
				case "LeaderSkillBtn":
				case "ActionSkillBtn":
				case "MuIdBtn":
				case "MonsterIdBtn":
				case "PlayerRankBtn":
				case "LastPlayBtn":
				case "DashValueBtn":
				case "PlayerLevelBtn":
                    // Only the table for the current kind is consulted. A name absent from it,
                    // such as MonsterIdBtn in MONSTER mode, would throw, so this relies on
                    // UpdateBtnInfo keeping such buttons hidden.
                    SoundManager.Instance.PlaySe("se03", false);
                    if (this.sortDialogKind == SORT_DIALOG_KIND.HELPER)
                    {
                        helperSortCondition = helperSortConditionDic[btnNameTxt];
                    }
                    else if (this.sortDialogKind == SORT_DIALOG_KIND.MONSTER)
                    {
                        monsterSortCondition = monsterSortConditionDic[btnNameTxt];
                    }
                    else if (this.sortDialogKind == SORT_DIALOG_KIND.FRIEND)
                    {
                        friendSortCondition = friendSortConditionDic[btnNameTxt];
                    }
                    else if (this.sortDialogKind == SORT_DIALOG_KIND.BEASTIARY)
                    {
                        monsterBeastiarySortCondition = monsterBeastiarySortConditionDic[btnNameTxt];
                    }
					this.isSortConditionUpdate = true;
                    this.UpdateBtnInfo();
					break;

				default:
					break;
			}
		}

        /// <summary>
        /// Redraws the whole dialog from the working state: attribute checkboxes by index, then the
        /// OK button, then which condition buttons are visible per kind, then the selection look of
        /// each visible condition button, and finally the grid layout. It reads only fields, so it
        /// is safe to call repeatedly after any change.
        /// </summary>
        private void UpdateBtnInfo()
        {
            var okBtn = okBtnObj.GetComponent<UIButton>();
            var okSprite = okBtnObj.GetComponent<UISprite>();
            var okLabel = okBtnObj.GetComponentInChildren<UILabel>();

            // アトリビュートチェックボックス情報更新
            int actNo = 0;
            foreach (var item in checkBtnObjList)
            {
                var btn = item.GetComponent<UIButton>();
                var sprite = item.GetComponent<UISprite>();

                if (isSortDialogAttributeAllCheck == true)
                {
                    // In "all" mode, index 0 shows as checked while the individual checkboxes are
                    // greyed but still show their selections.
                    if (actNo == 0)
                    {
                        // 全選択
                        btn.normalSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                        btn.hoverSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                        btn.pressedSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                    }
                    else
                    {
                        // 全選択
                        sprite.color = Color.gray;
                        btn.defaultColor = Color.gray;
                        btn.pressed = Color.gray;
                        btn.hover = Color.gray;

                        // The index is turned into an attribute code. Example: actNo 3 gives FIRE
                        // + 2, the third attribute after the all-attributes box. This holds only
                        // while the checkbox order matches the AttributeTypeCode order.
                        AttributeTypeCode attributeTypeCode = (AttributeTypeCode)(AttributeTypeCode.FIRE + actNo - 1);
                        // With an empty list, every individual box shows as unchecked. Otherwise
                        // only boxes whose code is in the list are set to checked here; the others
                        // keep the sprite they already had.
                        if (attributeTypeCodeList == null || attributeTypeCodeList.Count == 0)
                        {
                            btn.normalSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                            btn.hoverSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                            btn.pressedSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                        }
                        else if (attributeTypeCodeList.Contains(attributeTypeCode))
                        {
                            btn.normalSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                            btn.hoverSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                            btn.pressedSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                        }
                    }
                }
                else
                {
                    // 非全選択
                    sprite.color = Color.white;
                    btn.defaultColor = Color.white;
                    btn.pressed = Color.white;
                    btn.hover = Color.white;

                    if (actNo == 0)
                    {
                        btn.normalSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                        btn.hoverSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                        btn.pressedSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                    }
                    else
                    {
                        AttributeTypeCode attributeTypeCode = (AttributeTypeCode)(AttributeTypeCode.FIRE + actNo - 1);
                        if (attributeTypeCodeList != null && attributeTypeCodeList.Contains(attributeTypeCode))
                        {
                            btn.normalSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                            btn.hoverSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                            btn.pressedSprite = SPRITE_NAME_SORT_CHECK_BOX_ON;
                        }
                        else
                        {
                            btn.normalSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                            btn.hoverSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                            btn.pressedSprite = SPRITE_NAME_SORT_CHECK_BOX_OFF;
                        }
                    }
                }
                actNo++;
            }

            // OKボタン情報更新
            if (okBtnObj.activeSelf == true)
            {
                // OK is usable when "all" is on or at least one attribute is selected. Example:
                // "all" off with an empty list disables the button and greys its sprite and label.
                // This block is skipped entirely while Update has the OK object hidden.
                if (isSortDialogAttributeAllCheck == true || (attributeTypeCodeList != null && attributeTypeCodeList.Count > 0))
                {
                    okBtn.enabled = true;
                    okSprite.color = Color.white;
                    okLabel.color = Color.white;
                }
                else
                {
                    okBtn.enabled = false;
                    okSprite.color = Color.gray;
                    okLabel.color = Color.gray;
                }
            }

            // Shows only the condition buttons that apply to the current kind. The hidden ones are
            // then skipped by the loop below and by the grid reposition, and they cannot be tapped
            // into a table that lacks their name.
            if (this.sortDialogKind == SORT_DIALOG_KIND.HELPER)
            {
                this.muIdBtnObj.SetActive(false);
                this.monsterIdBtnObj.SetActive(false);
                this.playerRankBtnObj.SetActive(false);
                this.lastPlayBtnObj.SetActive(false);
                this.dashValueBtnObj.SetActive(true);
                this.playerLevelBtnObj.SetActive(false);
            }
            else if (this.sortDialogKind == SORT_DIALOG_KIND.MONSTER)
            {
                this.muIdBtnObj.SetActive(true);
                this.monsterIdBtnObj.SetActive(false);
                this.playerRankBtnObj.SetActive(false);
                this.lastPlayBtnObj.SetActive(false);
                this.dashValueBtnObj.SetActive(true);
                this.playerLevelBtnObj.SetActive(false);
            }
            else if (this.sortDialogKind == SORT_DIALOG_KIND.FRIEND)
            {
                this.muIdBtnObj.SetActive(false);
                this.monsterIdBtnObj.SetActive(false);
                this.playerRankBtnObj.SetActive(true);
                this.lastPlayBtnObj.SetActive(true);
                this.dashValueBtnObj.SetActive(true);
                this.playerLevelBtnObj.SetActive(true);
            }
            else if (this.sortDialogKind == SORT_DIALOG_KIND.BEASTIARY)
            {
                this.muIdBtnObj.SetActive(false);
                this.monsterIdBtnObj.SetActive(true);
                this.playerRankBtnObj.SetActive(false);
                this.lastPlayBtnObj.SetActive(false);
                this.dashValueBtnObj.SetActive(false);
                this.playerLevelBtnObj.SetActive(false);
            }
            
            // ソート条件ボタン情報更新
            foreach (var item in conditionBtnObjList)
            {
                // Hidden buttons keep their old appearance; they are skipped before any lookup.
                if (item.activeSelf == false)
                {
                    continue;
                }

                var btn     = item.GetComponent<UIButton>();
                var sprite  = item.GetComponent<UISprite>();
                var btnName = item.GetComponent<ButtonName>();

                string btnNameTxt = btnName.getButtonName();

                if (this.sortDialogKind == SORT_DIALOG_KIND.HELPER)
                {
                    // A visible button whose name is not in this kind's table is logged and left
                    // as it is.
                    if (!helperSortConditionDic.ContainsKey(btnNameTxt))
                    {
                        Debug.Log("btnNameTxt [" + btnNameTxt + "] : continue.");
                        continue;
                    }

                    var helperSortKind = helperSortConditionDic[btnNameTxt];

                    // An entry that maps to MUID is left untouched in helper mode. The MuIdBtn
                    // object is hidden for this kind in any case.
                    if (helperSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.MUID)
                    {
                        continue;
                    }

                    // The current condition shows the "on" sprite and is disabled, so it cannot be
                    // tapped again. Every other condition stays enabled with the "off" sprite, so
                    // exactly one visible, mapped button looks selected.
                    if (helperSortCondition == helperSortKind)
                    {
                        btn.enabled = false;
                        btn.normalSprite = SPRITE_NAME_SORT_ON;
                    }
                    else
                    {
                        btn.enabled = true;
                        btn.normalSprite = SPRITE_NAME_SORT_OFF;
                    }
                }
                else if (this.sortDialogKind == SORT_DIALOG_KIND.MONSTER)
                {
                    if (!monsterSortConditionDic.ContainsKey(btnNameTxt))
                    {
                        Debug.Log("btnNameTxt [" + btnNameTxt + "] : continue.");
                        continue;
                    }

                    var monsterSortKind = monsterSortConditionDic[btnNameTxt];

                    if (monsterSortCondition == monsterSortKind)
                    {
                        btn.enabled = false;
                        btn.normalSprite = SPRITE_NAME_SORT_ON;
                    }
                    else
                    {
                        btn.enabled = true;
                        btn.normalSprite = SPRITE_NAME_SORT_OFF;
                    }
                }
                else if (this.sortDialogKind == SORT_DIALOG_KIND.FRIEND)
                {
                    if (!friendSortConditionDic.ContainsKey(btnNameTxt))
                    {
                        Debug.Log("btnNameTxt [" + btnNameTxt + "] : continue.");
                        continue;
                    }

                    var friendSortKind = friendSortConditionDic[btnNameTxt];

                    // Entries mapped to MUID are skipped in friend mode as well, before the
                    // selection comparison.
                    if (friendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.MUID)
                    {
                        continue;
                    }

                    if (friendSortCondition == friendSortKind)
                    {
                        btn.enabled = false;
                        btn.normalSprite = SPRITE_NAME_SORT_ON;
                    }
                    else
                    {
                        btn.enabled = true;
                        btn.normalSprite = SPRITE_NAME_SORT_OFF;
                    }
                }
                else if (this.sortDialogKind == SORT_DIALOG_KIND.BEASTIARY)
                {
                    if (!monsterBeastiarySortConditionDic.ContainsKey(btnNameTxt))
                    {
                        Debug.Log("btnNameTxt [" + btnNameTxt + "] : continue.");
                        continue;
                    }

                    var monsterBeastiarySortKind = monsterBeastiarySortConditionDic[btnNameTxt];

                    if (monsterBeastiarySortCondition == monsterBeastiarySortKind)
                    {
                        btn.enabled = false;
                        btn.normalSprite = SPRITE_NAME_SORT_ON;
                    }
                    else
                    {
                        btn.enabled = true;
                        btn.normalSprite = SPRITE_NAME_SORT_OFF;
                    }
                }
            }
            // Requests a grid reposition and also runs it immediately, so the buttons shown or
            // hidden above are laid out again within the same frame.
            this.sortConditionGrid.repositionNow = true;
            this.sortConditionGrid.Reposition();
        }
	}
}
