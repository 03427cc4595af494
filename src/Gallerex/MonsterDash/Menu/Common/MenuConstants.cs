/*
 * Gathers the shared values that menu screens use: timings, count limits, gauge widths, finite
 * state machine event, state and variable names, scene and button object names, inactive icon
 * colors, and three state enums. It has no behaviour of its own. Values declared const are
 * compile-time constants, while the Color values and the later float and int fields are static
 * readonly and are read at run time. Color cannot be declared const.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// メニューの定数を定義するクラス。
    /// </summary>
    public class MenuConstants
    {
        //--------------------------------

        /// <summary>
        /// 通信ダイアログを開くまでの秒数
        /// </summary>
        public const float NETWORK_DIALOG_OPEN_SECOND = 2f;

        /// <summary>
        /// 無効なスキルID
        /// </summary>
        public const int INVALID_SKILL_ID = -9999;

        /// <summary>
        /// プレイヤーIDの桁数
        /// </summary>
        public const int PLAYER_ID_LENGTH = 9;

        /// <summary>
        /// メールボックスの最大件数
        /// </summary>
        public const int MAX_MAIL_BOX_COUNT = 50;

        /// <summary>
        /// Team IDs start at 0, and edit slots run from 0 to 3.
        /// </summary>
        public const int MIN_MONSTER_TEAM_EDIT_TEAM_ID = 0;
        public const int MIN_MONSTER_TEAM_EDIT_SLOT_ID = 0;
        public const int MAX_MONSTER_TEAM_EDIT_SLOT_ID = 3;

        /// <summary>
        /// Fusion slots run from 0 to 9. The gauge widths that follow are the full-bar sizes for
        /// speed, stamina and experience.
        /// </summary>
        public const int MIN_MONSTER_FUSION_SLOT_ID = 0;
        public const int MAX_MONSTER_FUSION_SLOT_ID = 9;
        public const int MAX_MONSTER_FUSION_SPEED_GAUGE_WIDTH = 400;
        public const int MAX_MONSTER_FUSION_STAMINA_GAUGE_WIDTH = 400;
        public const int MAX_MONSTER_FUSION_EXP_GAUGE_WIDTH = 500;

        public const int MAX_MONSTER_MATERIAL_COUNT = 10;
        public const int MAX_MONSTER_SALE_COUNT = 10;

        /// <summary>
        /// バッジの最大表示数
        /// </summary>
        public const int MAX_BADGE_COUNT = 99;
        /// <summary>
        /// Text paired with MAX_BADGE_COUNT; the two should be changed together so the label
        /// matches the limit.
        /// </summary>
        public const string BADGE_COUNT_OVER_STR = "99+";

        /// <summary>
        /// Names for the leader icon and the three sub-member icons; each string must match the
        /// icon name exactly.
        /// </summary>
        public const string TEAM_MEMBAR_ICON_LEADER_NAME = "Edit_Leader";
        public const string TEAM_MEMBAR_ICON_SUB1_NAME = "Edit_Sub1";
        public const string TEAM_MEMBAR_ICON_SUB2_NAME = "Edit_Sub2";
        public const string TEAM_MEMBAR_ICON_SUB3_NAME = "Edit_Sub3";

        /// <summary>
        /// NGUI label markup: [ffff00] switches the text to yellow, and [-] restores the previous
        /// color.
        /// </summary>
        public const string MAX_MONSTER_LEVEL = "[ffff00]MAX[-]";

        public const int BEASTIARY_MONSTER_LEVEL = 1;

        public const int BILLING_ITEM_DEFAULT_HIGH_AGE = 19;
        public const int BILLING_ITEM_NUM_NECESSARY_TO_STAMINA_RECOVER = 1;
        public const int BILLING_ITEM_NUM_NECESSARY_TO_EXTENSION_MONSTER_BOX = 1;

        public const int MAX_PURCHASE_RETRY_COUNT = 3;

        public const int MAX_EVENT_MEDAL_GACHA_COUNT = 10;
        public const int MAX_NORMAL_GACHA_COUNT = 10;
        public const int MAX_PREMIUM_GACHA_COUNT = 10;
        public const int MAX_EVENT_GACHA_COUNT = 10;

        //--------------------------------

        /// <summary>
        /// FSMのイベント名
        /// </summary>
        public const string FSM_EV_DO_NEXT = "DO_NEXT";
        /// <summary>
        /// Event names are matched as strings, so each value must equal the event name defined in
        /// the state machine exactly.
        /// </summary>
        public const string FSM_EV_DO_ERROR = "DO_ERROR";
        public const string FSM_EV_DO_MAINTENANCE = "DO_MAINTENANCE";
        public const string FSM_EV_DO_SCENE_SWITCH = "DO_SCENE_SWITCH";
        public const string FSM_EV_DO_OBJECT_MOVE_IN = "DO_OBJECT_MOVE_IN";

        /// <summary>
        /// FSMの状態名
        /// </summary>
        public const string FSM_STATE_ERROR = "Error";
        public const string FSM_STATE_MAINTENANCE = "Maintenance";
        /// <summary>
        /// The state's name is ConfirmDialog, whatever spelling the identifier uses.
        /// </summary>
        public const string FSM_STATE_CONFIIRM_DIALOG = "ConfirmDialog";
        public const string FSM_STATE_GACHA_WAIT = "GachaWait";

        /// <summary>
        /// FSMの変数名：移動先のシーン名
        /// </summary>
        public const string FSM_VAL_NEXTSCENENAME = "NextSceneName";

        /// <summary>
        /// シーン名
        /// </summary>
        public const string SCENE_GACHA_TOP = SceneNameDefine.GACHA;
        /// <summary>
        /// These alias SceneNameDefine members. Because they are declared const, those members must
        /// be compile-time constants too.
        /// </summary>
        public const string SCENE_GACHA_RUN = SceneNameDefine.GACHA_RUN;
        public const string SCENE_SHOP_BUY_BILLING_ITEM = SceneNameDefine.SHOP_BUY_BILLING_ITEM;

        /// <summary>
        /// ボタンのオブジェクト名
        /// </summary>
        public const string OBJ_NAME_BACK_SCENE_BTN = ButtonNameDefine.BACK_SCENE;
        /// <summary>
        /// Aliases of ButtonNameDefine members, compared against object names.
        /// </summary>
        public const string OBJ_NAME_BUTTON_LEFT = ButtonNameDefine.DIALOG_LEFT;
        public const string OBJ_NAME_BUTTON_RIGHT = ButtonNameDefine.DIALOG_RIGHT;
        public const string OBJ_NAME_DIALOG_OK_BUTTON = ButtonNameDefine.OK;

        //--------------------------------

        public static readonly float TITLE_FADE_TIME = 0.3f;
        /// <summary>
        /// Fade and dialog timings are static readonly, so they are read at run time rather than
        /// baked into callers at compile time.
        /// </summary>
        public static readonly float SCENE_FADE_TIME = 0.25f;
        public static readonly float MENU_BACKGROUND_FADE_TIME = 0.125f;
        public static readonly float DIALOG_OPEN_CLOSE_TIME = 0.25f;
        public static readonly float DIALOG_DESTROY_TIME = 0.1f;

        /// <summary>
        /// フェードパネルフェード時間
        /// </summary>
        public static readonly float FADE_PANEL_FADE_TIME = 0.25f;

        //--------------------------------

        /// <summary>
        /// ステージ選択・サブ画面へ遷移する際のアニメーション時間
        /// （ステージ選択→サブ画面、サブ画面→ステージ選択に両方適用）
        /// </summary>
        public static readonly float STAGE_SELECT_SUB_AREA_TWEEN_TIME = 0.1f;

        /// <summary>
        /// At least two friend users for a race. Tournament codes are at most 5 digits. A stage ID
        /// of -1 means no valid stage.
        /// </summary>
        public static readonly int MIN_RACE_FRIEND_USER_NUM = 2;
        public static readonly int MAX_TOURNAMENT_INPUT_CODE_DIGIT = 5;
        public static readonly int INVALID_STAGE_ID = -1;
        public static readonly int REGET_EXTRA_MEMBER_HOURS = 1;

        /// <summary>
        /// Unity color components run from 0 to 1, so 0.3 dims an icon to 30 percent brightness
        /// while alpha 1 keeps it opaque.
        /// </summary>
        public static readonly Color HELPER_INFO_INACTIVE_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);
        public static readonly Color EVOLUTION_MATERIAL_ICON_INACTIVE_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);
        public static readonly Color EVOLUTION_AFTER_MONSTER_ICON_INACTIVE_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);
        public static readonly Color MONSTER_BOX_MONSTER_ICON_INACTIVE_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);
        /// <summary>
        /// Color.gray in Unity is 0.5 on each channel, a lighter dimming than the 0.3 colors above.
        /// </summary>
        public static readonly Color BEASTIARY_MONSTER_ICON_EXTRA_MEMBER_COLOR = Color.gray;
        public static readonly Color BEASTIARY_CLOSE_INACTIVE_COLOR = Color.gray;

        /// <summary>
        /// API通信の状態
        /// </summary>
        public enum API_STATE
        {
            /// <summary>
            /// Invalid sits at -1, outside the 0 to 3 run of real steps.
            /// </summary>
            Invalid = -1,
            /// <summary>
            /// The real steps rise in value: Start, Waiting, Result, Finish.
            /// </summary>
            Start = 0,
            Waiting = 1,
            Result = 2,
            Finish = 3,
        }

        /// <summary>
        /// モンスターボックスの状態
        /// </summary>
        public enum MONSTER_BOX_STATUS
        {
            /// <summary>
            /// NONE is 0 and therefore default(MONSTER_BOX_STATUS), so an unset field of this type
            /// reads as NONE.
            /// </summary>
            NONE = 0,
            TEAM_EDIT = 1,
            FUSION_SELECT_MAIN_MONSTER = 2,
            FUSION_SELECT_MATERIAL_MONSTER = 3,
            EVOLUTION_SELECT_MAIN_MONSTER = 4,
            EVOLUTION_SELECT_MATERIAL_MONSTER = 5,
            SALE = 6,
            BEASTIARY = 7,
            COLLECT_TEAM_EDIT = 8,
        }

        /// <summary>
        /// モンスターアイコンの状態
        /// </summary>
        public enum MONSTER_ICON_STATUS
        {
            /// <summary>
            /// NONE is 0 and therefore the default value for an unset field of this type.
            /// </summary>
            NONE = 0,
            USING = 1,
            NEW = 2,
            TEAM_EDIT_REMOVE = 3,
            EXTENSION_MONSTER_BOX = 4,
            TARGET = 5,
        }

    } // class MENUConstants

} // namespace Gallerex.MonsterDash.Menu.Common
