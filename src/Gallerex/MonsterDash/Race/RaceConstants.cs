/*
 * Gathers the race's fixed tuning values in one static class: participant counts, layout offsets
 * in centimetre units, camera sizes and zoom rates, timings in seconds, distance thresholds and
 * course rates, sound volumes, resource path prefixes, effect IDs and UI colors. Two enums list
 * the API authority kinds and the three grades of a nice-touch result. The numbers are
 * compile-time constants. The color tables and the effect position list are static readonly
 * fields, set up once with the class.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レースの定数
    /// </summary>
    public static class RaceConstants
    {
        /// <summary>
        /// API実行権限の種類
        /// </summary>
        public enum AUTHORITY_TYPE
        {
            /// <summary>
            /// Members take the implicit values 0, 1 and 2 in this order, so reordering them
            /// changes any stored or compared value.
            /// </summary>
            RaceStartApi,
            RaceEndApi,
            RaceSeriesEndApi,
        }

        /// <summary>
        /// ナイスタッチの判定結果
        /// </summary>
        public enum NiceTouchResult
        {
            /// <summary>
            /// Ordered from worst to best with the implicit values 0 to 2; inserting a member in
            /// between shifts the value of every member after it.
            /// </summary>
            Failure,
            Success,
            GreatSuccess,
        }

        //----- 人数
        public const int MAX_RACE_USER_NUM = 4;
        /// <summary>チームの3体と助っ人</summary>
        public const int MAX_PARTY_MEMBER_NUM = 4;
        /// <summary>
        /// Team indices 0 and 1; the two-entry PARTY_COLOR table below holds one color for each.
        /// </summary>
        public const int PARTY_USER_TEAM = 0;
        public const int PARTY_ENEMY_TEAM = 1;

        //----- 配置 (1 = 1cm)
        public const float fLaneTop = 0.0f;
        public const float fLaneInterval = 60.0f;
        public const float fMonstersPosZ = 0.0f;
        public const float fRunnerPosZInterval = 10.0f;
        public const float fCheckPointBoxOffsetY = 10.0f;
        public const float GETTING_READY_POS_OFFSET_X = 800.0f;
        public const float GETTING_READY_POS_DIFF_X = 100.0f;
        public const float MONSTER_OBJECT_SCALE_X = 1.0f;
        public const float MONSTER_OBJECT_SCALE_Y = 1.0f;

        //----- カメラ
        public const float fOrthoGraphicSize = 320.0f;
        /// <summary>
        /// Unity's orthographic size is half of the visible height, so fOrthoGraphicSize 320 shows
        /// 640 units vertically and this limit of 480 shows 960.
        /// </summary>
        public const float MAX_CAMERA_SIZE = 480.0f;
        public const float fCameraPosZ = -100.0f;
        public const float fCameraInitScrollH = 100.0f;
        /// <summary>ズームを始める距離 (画面幅の半分に対する率)</summary>
        public const float CAMERA_ZOOM_START = 0.8f;
        public const float CAMERA_ZOOM_START_GOAL_ATTAINMENT_TIME = 3.0f;
        public const float CAMERA_ZOOM_ZOOM_IN_RATE = 0.9f;
        public const float CAMERA_ZOOM_ZOOM_OUT_RATE = 2.0f;
        public const float RESULT_BG_CAMERA_SIZE = 320.0f;
        public const float RESULT_BG_CAMERA_POS_Y = 0.0f;
        public const float RESULT_BG_SCROLL_SPEED = 2.0f;

        //----- 時間 (秒)
        public const float AUTHORITY_CONFIRM_INTERVAL = 1.0f;
        public const float RACE_START_SELECT_TIME = 10.0f;
        public const float RACE_ALLOWANCE_SYNC_DELAY = 0.5f;
        public const float GOAL_SE_ATTAINMENT_TIME = 2.0f;
        public const float RACE_LAST_BGM_CHANGE_FADE_TIME = 1.0f;
        public const float RESULT_MULTI_READY_TIME = 10.0f;
        public const float STAMINA_RECOVERY_TIME = 1.0f;
        public const float STATUS_RANK_UPDATE_START_TIME = 1.0f;
        public const float NEXT_NAVI_IN_TIME = 0.3f;
        public const float NEXT_NAVI_OUT_TIME = 0.3f;
        public const float NEXT_NAVI_PINGPONG_MIN_TIME = 0.2f;
        public const float NEXT_NAVI_PINGPONG_MAX_TIME = 1.0f;

        //----- 距離・率
        /// <summary>残り距離がコース全長のこの率以下になったら最終BGMにする</summary>
        public const float RACE_LAST_BGM_CHANGE_COURSE_RATE = 0.2f;
        public const float STAMINA_RECOVERY_EFFECT_CHECK = 0.1f;
        public const float TUTORIAL_AUTO_MOVE_CHECK = 1000.0f;
        public const float TUTORIAL_MONSTER_SWITCH_CHECK = 3000.0f;
        public const float TUTORIAL_SKILL_CHECK = 5000.0f;
        public const float NEXT_NAVI_OUT_START_DISTANCE = 500.0f;
        public const float NEXT_NAVI_IN_START_DISTANCE = 3000.0f;
        public const float NEXT_NAVI_OUT_POSITION = 400.0f;

        //----- 音量
        public const float RACE_VOICE_VOLUME = 1.0f;
        /// <summary>
        /// Half of RACE_VOICE_VOLUME; Unity audio volumes run from 0 to 1.
        /// </summary>
        public const float RACE_NOT_PLAYER_SE_VOLUME = 0.5f;

        //----- リソース
        public const string VOICE_PREFIX = "vo";
        /// <summary>
        /// Folder prefixes end with a slash, so a resource name can be appended directly.
        /// </summary>
        public const string PATH_PARTS = "Race/Parts/";
        public const string PATH_GROUND_EFFECT = "Race/GroundEffect/";

        //----- エフェクトID
        public const int EFFECT_ID_SWITCH_RUNNER = 1;
        public const int EFFECT_ID_FORCED_SWITCH_RUNNER = 2;
        public const int EFFECT_ID_CHECK_POINT_ITEM = 3;
        public const int EFFECT_ID_ITEM_SKILL_RECOVERY = 4;
        public const int EFFECT_ID_ITEM_STAMINA_RECOVERY = 5;
        public const int EFFECT_ID_ITEM_STAR = 6;
        public const int EFFECT_ID_ITEM_BOMB_A = 7;
        public const int EFFECT_ID_ITEM_BOMB_B = 8;
        public const int EFFECT_ID_LOW_STAMINA = 9;
        public const int EFFECT_ID_NICE_DASH = 10;
        public const int EFFECT_ID_PERFECT_DASH = 11;
        public const int EFFECT_ID_PHOTO_FINISH = 12;
        /// <summary>ダッシュレベル2から6の順に続く</summary>
        public const int EFFECT_ID_DASH_1 = 13;
        /// <summary>
        /// The dash IDs 13 to 17 form one consecutive run after EFFECT_ID_PHOTO_FINISH (12), and
        /// the other effects resume at 18.
        /// </summary>
        public const int EFFECT_ID_DASH_2 = 14;
        public const int EFFECT_ID_DASH_3 = 15;
        public const int EFFECT_ID_DASH_4 = 16;
        public const int EFFECT_ID_DASH_5 = 17;
        public const int EFFECT_ID_SKILL_DAMAGE = 18;
        public const int EFFECT_ID_ANTI_SKILL = 19;
        /// <summary>モンスターの右側に出すアクションスキルのエフェクトID</summary>
        public static readonly List<int> EFFECT_RIGHT_POS_LIST = new List<int>();

        //----- 色
        public static readonly Color32[] LANE_COLOR = new Color32[]
        {
            new Color32(255, 64, 64, 255),
            new Color32(64, 128, 255, 255),
            new Color32(255, 224, 32, 255),
            new Color32(64, 208, 64, 255),
        };
        /// <summary>
        /// Two entries, one per team index above; they are the first two lane colors in swapped
        /// order, blue-ish for the user team and red-ish for the enemy.
        /// </summary>
        public static readonly Color32[] PARTY_COLOR = new Color32[]
        {
            new Color32(64, 128, 255, 255),
            new Color32(255, 64, 64, 255),
        };
        public static readonly Color USER_TEXT_COLOR = new Color(1.0f, 0.9f, 0.2f);
        public static readonly Color OTHER_TEXT_COLOR = Color.white;
        /// <summary>
        /// The lose and recovery effect colors are lighter tints of the down and normal colors;
        /// this three-argument Color constructor sets alpha to 1.
        /// </summary>
        public static readonly Color STAMINA_BAR_NORMAL_COLOR = new Color(0.3f, 0.9f, 0.3f);
        public static readonly Color STAMINA_BAR_DOWN_COLOR = new Color(1.0f, 0.3f, 0.3f);
        public static readonly Color STAMINA_BAR_LOSE_EFFECT_COLOR = new Color(1.0f, 0.6f, 0.6f);
        public static readonly Color STAMINA_BAR_RECOVERY_EFFECT_COLOR = new Color(0.7f, 1.0f, 0.7f);
        public static readonly Color32 SPEED_NORMAL_COLOR = new Color32(255, 255, 255, 255);
        /// <summary>
        /// SPEED_STAMINA_DOWN_COLOR and SPEED_MAX_COLOR reuse the second and third lane colors
        /// exactly.
        /// </summary>
        public static readonly Color32 SPEED_STAMINA_DOWN_COLOR = new Color32(64, 128, 255, 255);
        public static readonly Color32 SPEED_MAX_COLOR = new Color32(255, 224, 32, 255);
    }
}
