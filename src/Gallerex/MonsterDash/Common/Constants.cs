using Gallerex.Sdk.Codes;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Common
{
    /// <summary>
    /// Shared settings. Every member is const, so its value is copied into each caller when that
    /// caller compiles; after changing a value, rebuild everything that reads it. For the
    /// PlayerPrefs entries, the key string identifies the saved entry, not the constant's name, so
    /// editing a key string stops earlier saved values from being found under it. In
    /// PLAYER_PREFS_VALUE_DATE_FORMAT, HH is 24-hour time, and in a .NET custom format "/" is
    /// replaced by the current culture's date separator. Text written under one culture may
    /// therefore fail to parse under another unless both sides use the same culture, such as the
    /// invariant one. FRAME_PER_SECONDS is the length of one frame in seconds: 1.0f / 30 ≈ 0.0333.
    /// The 1.0f literal forces float division, because the int division 1 / 30 would give 0.
    /// MAX_API_ERROR_LEVEL is int.MaxValue, so adding anything to it overflows. TEAM_LEADER through
    /// TEAM_SUB3 are the four consecutive indexes 0 to 3.
    /// </summary>
    public class Constants
    {

        /// <summary>
        /// アプリバージョン
        /// </summary>
        public const string APP_VERSION = "1.4.0";

        /// <summary>
        /// アプリバージョンコード
        /// </summary>
        public const int APP_VERSION_CODE = 16;

        /// <summary>
        /// 言語コード
        /// </summary>
        public const LanguageCode LANGUAGE_CODE = LanguageCode.JA;

        /// <summary>
        /// Datastore-master のURI
        /// </summary>
        public const string MASTER_API_URL = "https://api-master.example/monster-dash/";

        /// <summary>
        /// Datastoreのapi のURI
        /// </summary>
        public const string API_URL = "https://api-expo.example/monster-dash/";


        /// <summary>
        /// マスターのアプリケーションID
        /// </summary>
        public const int MASTER_APP_ID = 19;

        /// <summary>
        /// アプリケーションID
        /// </summary>
        public const int APP_ID = 8;

        /// <summary>
        /// 環境
        /// </summary>
        public const Gallerex.GALLANO.ENV_TYPE ENV = Gallerex.GALLANO.ENV_TYPE.EXPO;

        /// <summary>
        /// 課金テストモード
        /// </summary>
        public const bool IS_DEBUG_PURCHASE = false;

        /// <summary>
        /// Androidのパブリックキー
        /// </summary>                                                                                                                    
        public const string ANDROID_PUBLIC_KEY = "YOUR_ANDROID_PUBLIC_KEY";

        /// <summary>
        /// 暗号化に使う文字列
        /// </summary>
        public const string HARAMI = "YOUR_ENCRYPTION_SALT";

        /// <summary>
        /// 1リブ=1000ms
        /// </summary>
        public const float RIB = 1000;

        /// <summary>
        /// ネットワーク未接続状態からのタイムアウト(部隊編成だけ、タイムアウト時間適用外)
        /// </summary>
        public const int ZERO_NETWORK_TIMEOUT_SEC = 10;                                                                           

        /// <summary>
        /// ネットワーク通信遅延状態からの再接続タイムアウト
        /// </summary>
        public const float DOWNLOAD_TIMEOUT = 30.0f;

        /// <summary>
        /// ダウンロードファイルの保存先
        /// </summary>
        public const string DOWNLOAD_SAVE_FILE_PATH = "data/";

        /// <summary>
        /// モンスターのアイコン画像のAssetBundle名
        /// </summary>
        public const string MONSTER_ICON_ASSET_BUNDLE_NAME = "Icon";

        /// <summary>
        /// 言語ファイル名称
        /// </summary>
        public const string LOCALIZATION_ASSETBUNDLE_NAME = "Localization";

        /// <summary>
        /// 言語ファイル_日本語名称
        /// </summary>
        public const string LANGUAGE_FILE_JAPANESE = "Japanese";

        /// <summary>
        /// フェードフイン・フェードアウト時間
        /// </summary>
        public const float FADE_TIME = 0.5f;

        /// <summary>
        /// メンテナンスダイアログ高さ
        /// </summary>
        public const int MAINTENANCE_DIALOG_HEIGHT = 600;


        /// <summary>
        /// 無効なプレイヤーID文字列
        /// </summary>
        public const string INVALID_PLAYER_ID_STR = "000000000";

        /// <summary>
        /// プレイヤーID区切りトークン文字列
        /// </summary>
        public const string PLAYER_ID_STR_TOKEN = " ";

        /// <summary>
        /// 目標フレームレート
        /// </summary>
        public const int TARGET_FRAME_RATE = 30;

        /// <summary>
        /// フレーム毎秒
        /// </summary>
        public const float FRAME_PER_SECONDS = 1.0f / TARGET_FRAME_RATE;

        #region PlayerPrefs

        /// <summary>
        /// ユーザーIDのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_USER_ID = "PLAYER_PREFS_KEY_USER_ID";

        /// <summary>
        /// チームIDのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_TEAM_ID = "PLAYER_PREFS_KEY_TEAM_ID";

        /// <summary>
        /// ロックしたモンスターリストのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_LOCK_MONSTER_LIST = "PLAYER_PREFS_KEY_LOCK_MONSTER_LIST";

        /// <summary>
        /// 新規モンスターリストのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_NEW_MONSTER_LIST = "PLAYER_PREFS_KEY_NEW_MONSTER_LIST";

        /// <summary>
        /// 詳細を表示したモンスターリストのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_SHOW_DETAIL_MONSTER_LIST = "PLAYER_PREFS_KEY_SHOW_DETAIL_MONSTER_LIST";

        /// <summary>
        /// フレンドリストのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_FRIEND_LIST = "PLAYER_PREFS_KEY_FRIEND_LIST";

        /// <summary>
        /// 既読ミッションリストのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_READ_MISSION_LIST = "PLAYER_PREFS_KEY_READ_MISSION_LIST";

        /// <summary>
        /// その他メニュー_BGM音量のキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_OTHER_MENU_SOUND_BGM = "PLAYER_PREFS_KEY_OTHER_MENU_SOUND_BGM";

        /// <summary>
        /// その他メニュー_SE音量のキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_OTHER_MENU_SOUND_SE = "PLAYER_PREFS_KEY_OTHER_MENU_SOUND_SE";

        /// <summary>
        /// その他メニュー_演出スキップのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_OTHER_MENU_EFFECT_SKIP = "PLAYER_PREFS_KEY_OTHER_MENU_EFFECT_SKIP";

        /// <summary>
        /// その他メニュー_レア4自動ロックのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_OTHER_MENU_AUTO_LOCK_RARE4 = "PLAYER_PREFS_KEY_OTHER_MENU_AUTO_LOCK_RARE4";

        /// <summary>
        /// その他メニュー_レア5自動ロックのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_OTHER_MENU_AUTO_LOCK_RARE5 = "PLAYER_PREFS_KEY_OTHER_MENU_AUTO_LOCK_RARE5";

        /// <summary>
        /// レースリタイアのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_RACE_RETIRE = "PLAYER_PREFS_KEY_RACE_RETIRE";

        /// <summary>
        /// GPGSログインのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_GPGS_LOGIN = "PLAYER_PREFS_KEY_GPGS_LOGIN";

        /// <summary>
        /// お知らせWebView最終既読日時のキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_LAST_READ_NOTICE_WEBVIEW_DATE = "PLAYER_PREFS_KEY_LAST_READ_NOTICE_WEBVIEW_DATE";

        /// <summary>
        /// 日時の保存フォーマット
        /// </summary>
        public const string PLAYER_PREFS_VALUE_DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// 既読ポップアップリストのキー
        /// </summary>
        public const string PLAYER_PREFS_KEY_READ_POPUP_LIST = "PLAYER_PREFS_KEY_READ_POPUP_LIST";

        /// <summary>
        /// チームIDの初期値
        /// </summary>
        public const int DEFAULT_TEAM_ID = 0;

        /// <summary>
        /// BGM音量の初期値
        /// </summary>
        public const float DEFAULT_BGM_VOLUME = 1f;

        /// <summary>
        /// SE音量の初期値
        /// </summary>
        public const float DEFAULT_SE_VOLUME = 1f;

        /// <summary>
        /// 演出スキップの初期値
        /// </summary>
        public const bool DEFAULT_EFFECT_SKIP = false;

        /// <summary>
        /// レア4自動ロックの初期値
        /// </summary>
        public const bool DEFAULT_AUTO_LOCK_RARE_4 = false;

        /// <summary>
        /// レア5自動ロックの初期値
        /// </summary>
        public const bool DEFAULT_AUTO_LOCK_RARE_5 = false;

        /// <summary>
        /// レースリタイアの初期値
        /// </summary>
        public const bool DEFAULT_RACE_RETIRE = false;

        /// <summary>
        /// GPGSログインの初期値
        /// </summary>
        public const bool DEFAULT_GPGS_LOGIN = false;

        #endregion

        #region サイズ

        /// <summary>
        /// ゲージの長さ最小値
        /// </summary>
        public const float GAUGE_SIZE_MIN = 64;

        /// <summary>
        /// ゲージの長さ上限値
        /// </summary>
        public const float GAUGE_SIZE_MAX = 300;

        /// <summary>
        /// 速度ゲージ上限値
        /// </summary>
        public const float SPEED_GAUGE_MAX = 1300;

        /// <summary>
        /// スタミナ値ゲージ上限値
        /// </summary>
        public const float STAMINA_GAUGE_MAX = 2700;

        #endregion

        #region Messageのリソース

        /// <summary>
        /// ダッシュレベルのスプライト名の接頭辞
        /// </summary>
        public const string DASH_LEVEL_SPRITE_NAME_PREFIX = "DashLevel";

        /// <summary>
        /// ダッシュレベル最大値
        /// </summary>
        public const int MAX_DASH_LEVEL = 6;

        /// <summary>
        /// ダッシュ値最大値
        /// </summary>
        public const int MAX_DASH_VALUE = 50;

        /// <summary>
        /// ダッシュ値最小値
        /// </summary>
        public const int MIN_DASH_VALUE_LV1 = 1;
        /// <summary>
        /// The minimum dash value for each level is 1, 5, 10, 20 and 30, rising strictly and all
        /// below MAX_DASH_VALUE of 50. For example, a value of 12 meets LV3's 10 but not LV4's 20.
        /// Keep the order increasing if a threshold changes.
        /// </summary>
        public const int MIN_DASH_VALUE_LV2 = 5;
        public const int MIN_DASH_VALUE_LV3 = 10;
        public const int MIN_DASH_VALUE_LV4 = 20;
        public const int MIN_DASH_VALUE_LV5 = 30;

        /// <summary>
        /// ダッシュ値が最大の場合、画面表示用にMAXと表示する
        /// </summary>
        public const string MAX_DASH_VALUE_FOR_SCREEN = "[ffff00]MAX[-]";

        #endregion

        /// <summary>
        /// リーダーの強化インデックス
        /// </summary>
        public const int TEAM_LEADER = 0;

        /// <summary>
        /// サブ1の強化インデックス
        /// </summary>
        public const int TEAM_SUB1 = 1;

        /// <summary>
        /// サブ2の強化インデックス
        /// </summary>
        public const int TEAM_SUB2 = 2;

        /// <summary>
        /// サブ3の強化インデックス
        /// </summary>
        public const int TEAM_SUB3 = 3;

        /// <summary>
        /// BGM再生音量(下げた時)
        /// </summary>
        public const float BGM_PLAY_VOLUME_DOWN = 0.3f;

        /// <summary>
        /// BGM再生音量(通常)
        /// </summary>
        public const float BGM_PLAY_VOLUME_DEFAULT = 1f;

        /// <summary>
        /// APIエラーレベル最小値
        /// </summary>
        public const int MIN_API_ERROR_LEVEL = 0;

        /// <summary>
        /// APIエラーレベル最大値
        /// </summary>
        public const int MAX_API_ERROR_LEVEL = int.MaxValue;

        /// <summary>
        /// 続行不可能なAPIエラーレベル
        /// </summary>
        public const int IMPOSSIBLE_API_ERROR_LEVEL = 1;

        #region 更新パス

        /// <summary>
        /// バナー画像の更新パス
        /// </summary>
        public const string BANNER_PATH = "Banner/";

        /// <summary>
        /// バナー画像の接頭辞
        /// </summary>
        public const string BANNER_PREFIX = "bn";

        /// <summary>
        /// モンスターアイコン画像の更新パス
        /// </summary>
        public const string MONSTER_ICON_PATH = "MonsterIcon/";

        /// <summary>
        /// モンスターアイコン画像の接頭辞
        /// </summary>
        public const string MONSTER_ICON_PREFIX = "mi";

        /// <summary>
        /// モンスター詳細画像の更新パス
        /// </summary>
        public const string MONSTER_DETAIL_PATH = "MonsterDetail/";

        /// <summary>
        /// モンスター詳細画像の接頭辞
        /// </summary>
        public const string MONSTER_DETAIL_PREFIX = "md";

        /// <summary>
        /// 進化素材画像の更新パス
        /// </summary>
        public const string EVOLUTION_GOODS_PATH = "EvolutionGoods/";

        /// <summary>
        /// 進化素材画像の接頭辞
        /// </summary>
        public const string EVOLUTION_GOODS_PREFIX = "eg";

        /// <summary>
        /// モンスタスパインの更新パス
        /// </summary>
        public const string MONSTER_SPINE_PATH = "Monster/Spine/";

        /// <summary>
        /// ランキング画像の接頭辞
        /// </summary>
        public const string RANK_BADGE_PREFIX = "rank_badge";

        /// <summary>
        /// ガチャ画像の更新パス
        /// </summary>
        public const string GACHA_IMAGE_PATH = "Gacha/";

        /// <summary>
        /// ガチャ画像の接頭辞
        /// </summary>
        public const string GACHA_IMAGE_PREFIX = "gc";
        /// <summary>
        /// ログインボーナス画像の更新パス
        /// </summary>
        public const string LOGIN_BONUS_IMAGE_PATH = "LoginBonus/";

        /// <summary>
        /// ログインボーナス画像の接頭辞
        /// </summary>
        public const string LOGIN_BONUS_IMAGE_PREFIX = "lb";

        /// <summary>
        /// ミッション報酬画像の更新パス
        /// </summary>
        public const string MISSION_REWARD_IMAGE_PATH = "MissionReward/";

        /// <summary>
        /// ミッション報酬画像の接頭辞
        /// </summary>
        public const string MISSION_REWARD_IMAGE_PREFIX = "mr";

        /// <summary>
        /// ポップアップ画像の更新パス
        /// </summary>
        public const string POPUP_IMAGE_PATH = "Popup/";

        /// <summary>
        /// ポップアップ画像の接頭辞
        /// </summary>
        public const string POPUP_IMAGE_PREFIX = "popup_";

        #endregion

        #region サウンド
        /// <summary>
        /// Sound name strings: bgm00 to bgm28 (29 entries), se00 to se85 (86 entries) and jg00 to
        /// jg12 (13 jingles). Member names drop the leading zero but the strings keep two digits,
        /// so BGM_5 is "bgm05". Renaming a member affects only callers' source. Changing a string
        /// changes the value every caller receives after rebuilding. Being const, these strings can
        /// also serve as switch case labels.
        /// </summary>
        public class Sound
        {
            /// <summary>
            /// BGM_00
            /// </summary>
            public const string BGM_0 = "bgm00";

            /// <summary>
            /// BGM_01
            /// </summary>
            public const string BGM_1 = "bgm01";

            /// <summary>
            /// BGM_02
            /// </summary>
            public const string BGM_2 = "bgm02";

            /// <summary>
            /// BGM_03
            /// </summary>
            public const string BGM_3 = "bgm03";

            /// <summary>
            /// BGM_04
            /// </summary>
            public const string BGM_4 = "bgm04";

            /// <summary>
            /// BGM_05
            /// </summary>
            public const string BGM_5 = "bgm05";

            /// <summary>
            /// BGM_06
            /// </summary>
            public const string BGM_6 = "bgm06";

            /// <summary>
            /// BGM_07
            /// </summary>
            public const string BGM_7 = "bgm07";

            /// <summary>
            /// BGM_08
            /// </summary>
            public const string BGM_8 = "bgm08";

            /// <summary>
            /// BGM_09
            /// </summary>
            public const string BGM_9 = "bgm09";

            /// <summary>
            /// BGM_10
            /// </summary>
            public const string BGM_10 = "bgm10";

            /// <summary>
            /// BGM_11
            /// </summary>
            public const string BGM_11 = "bgm11";

            /// <summary>
            /// BGM_12
            /// </summary>
            public const string BGM_12 = "bgm12";

            /// <summary>
            /// BGM_13
            /// </summary>
            public const string BGM_13 = "bgm13";

            /// <summary>
            /// BGM_14
            /// </summary>
            public const string BGM_14 = "bgm14";

            /// <summary>
            /// BGM_15
            /// </summary>
            public const string BGM_15 = "bgm15";

            /// <summary>
            /// BGM_16
            /// </summary>
            public const string BGM_16 = "bgm16";

            /// <summary>
            /// BGM_17
            /// </summary>
            public const string BGM_17 = "bgm17";

            /// <summary>
            /// BGM_18
            /// </summary>
            public const string BGM_18 = "bgm18";

            /// <summary>
            /// BGM_19
            /// </summary>
            public const string BGM_19 = "bgm19";

            /// <summary>
            /// BGM_20
            /// </summary>
            public const string BGM_20 = "bgm20";

            /// <summary>
            /// BGM_21
            /// </summary>
            public const string BGM_21 = "bgm21";

            /// <summary>
            /// BGM_22
            /// </summary>
            public const string BGM_22 = "bgm22";

            /// <summary>
            /// BGM_23
            /// </summary>
            public const string BGM_23 = "bgm23";

            /// <summary>
            /// BGM_24
            /// </summary>
            public const string BGM_24 = "bgm24";

            /// <summary>
            /// BGM_25
            /// </summary>
            public const string BGM_25 = "bgm25";

            /// <summary>
            /// BGM_26
            /// </summary>
            public const string BGM_26 = "bgm26";

            /// <summary>
            /// BGM_27
            /// </summary>
            public const string BGM_27 = "bgm27";

            /// <summary>
            /// BGM_28
            /// </summary>
            public const string BGM_28 = "bgm28";

            /// <summary>
            /// SE_00
            /// </summary>
            public const string SE_0 = "se00";

            /// <summary>
            /// SE_01
            /// </summary>
            public const string SE_1 = "se01";

            /// <summary>
            /// SE_02
            /// </summary>
            public const string SE_2 = "se02";

            /// <summary>
            /// SE_03
            /// </summary>
            public const string SE_3 = "se03";

            /// <summary>
            /// SE_04
            /// </summary>
            public const string SE_4 = "se04";

            /// <summary>
            /// SE_05
            /// </summary>
            public const string SE_5 = "se05";

            /// <summary>
            /// SE_06
            /// </summary>
            public const string SE_6 = "se06";

            /// <summary>
            /// SE_07
            /// </summary>
            public const string SE_7 = "se07";

            /// <summary>
            /// SE_08
            /// </summary>
            public const string SE_8 = "se08";

            /// <summary>
            /// SE_09
            /// </summary>
            public const string SE_9 = "se09";

            /// <summary>
            /// SE_10
            /// </summary>
            public const string SE_10 = "se10";

            /// <summary>
            /// SE_11
            /// </summary>
            public const string SE_11 = "se11";

            /// <summary>
            /// SE_12
            /// </summary>
            public const string SE_12 = "se12";

            /// <summary>
            /// SE_13
            /// </summary>
            public const string SE_13 = "se13";

            /// <summary>
            /// SE_14
            /// </summary>
            public const string SE_14 = "se14";

            /// <summary>
            /// SE_15
            /// </summary>
            public const string SE_15 = "se15";

            /// <summary>
            /// SE_16
            /// </summary>
            public const string SE_16 = "se16";

            /// <summary>
            /// SE_17
            /// </summary>
            public const string SE_17 = "se17";

            /// <summary>
            /// SE_18
            /// </summary>
            public const string SE_18 = "se18";

            /// <summary>
            /// SE_19
            /// </summary>
            public const string SE_19 = "se19";

            /// <summary>
            /// SE_20
            /// </summary>
            public const string SE_20 = "se20";

            /// <summary>
            /// SE_21
            /// </summary>
            public const string SE_21 = "se21";

            /// <summary>
            /// SE_22
            /// </summary>
            public const string SE_22 = "se22";

            /// <summary>
            /// SE_23
            /// </summary>
            public const string SE_23 = "se23";

            /// <summary>
            /// SE_24
            /// </summary>
            public const string SE_24 = "se24";

            /// <summary>
            /// SE_25
            /// </summary>
            public const string SE_25 = "se25";

            /// <summary>
            /// SE_26
            /// </summary>
            public const string SE_26 = "se26";

            /// <summary>
            /// SE_27
            /// </summary>
            public const string SE_27 = "se27";

            /// <summary>
            /// SE_28
            /// </summary>
            public const string SE_28 = "se28";

            /// <summary>
            /// SE_29
            /// </summary>
            public const string SE_29 = "se29";

            /// <summary>
            /// SE_30
            /// </summary>
            public const string SE_30 = "se30";

            /// <summary>
            /// SE_31
            /// </summary>
            public const string SE_31 = "se31";

            /// <summary>
            /// SE_32
            /// </summary>
            public const string SE_32 = "se32";

            /// <summary>
            /// SE_33
            /// </summary>
            public const string SE_33 = "se33";

            /// <summary>
            /// SE_34
            /// </summary>
            public const string SE_34 = "se34";

            /// <summary>
            /// SE_35
            /// </summary>
            public const string SE_35 = "se35";

            /// <summary>
            /// SE_36
            /// </summary>
            public const string SE_36 = "se36";

            /// <summary>
            /// SE_37
            /// </summary>
            public const string SE_37 = "se37";

            /// <summary>
            /// SE_38
            /// </summary>
            public const string SE_38 = "se38";

            /// <summary>
            /// SE_39
            /// </summary>
            public const string SE_39 = "se39";

            /// <summary>
            /// SE_40
            /// </summary>
            public const string SE_40 = "se40";

            /// <summary>
            /// SE_41
            /// </summary>
            public const string SE_41 = "se41";

            /// <summary>
            /// SE_42
            /// </summary>
            public const string SE_42 = "se42";

            /// <summary>
            /// SE_43
            /// </summary>
            public const string SE_43 = "se43";

            /// <summary>
            /// SE_44
            /// </summary>
            public const string SE_44 = "se44";

            /// <summary>
            /// SE_45
            /// </summary>
            public const string SE_45 = "se45";

            /// <summary>
            /// SE_46
            /// </summary>
            public const string SE_46 = "se46";

            /// <summary>
            /// SE_47
            /// </summary>
            public const string SE_47 = "se47";

            /// <summary>
            /// SE_48
            /// </summary>
            public const string SE_48 = "se48";

            /// <summary>
            /// SE_49
            /// </summary>
            public const string SE_49 = "se49";

            /// <summary>
            /// SE_50
            /// </summary>
            public const string SE_50 = "se50";

            /// <summary>
            /// SE_51
            /// </summary>
            public const string SE_51 = "se51";

            /// <summary>
            /// SE_52
            /// </summary>
            public const string SE_52 = "se52";

            /// <summary>
            /// SE_53
            /// </summary>
            public const string SE_53 = "se53";

            /// <summary>
            /// SE_54
            /// </summary>
            public const string SE_54 = "se54";

            /// <summary>
            /// SE_55
            /// </summary>
            public const string SE_55 = "se55";

            /// <summary>
            /// SE_56
            /// </summary>
            public const string SE_56 = "se56";

            /// <summary>
            /// SE_57
            /// </summary>
            public const string SE_57 = "se57";

            /// <summary>
            /// SE_58
            /// </summary>
            public const string SE_58 = "se58";

            /// <summary>
            /// SE_59
            /// </summary>
            public const string SE_59 = "se59";

            /// <summary>
            /// SE_60
            /// </summary>
            public const string SE_60 = "se60";

            /// <summary>
            /// SE_61
            /// </summary>
            public const string SE_61 = "se61";

            /// <summary>
            /// SE_62
            /// </summary>
            public const string SE_62 = "se62";

            /// <summary>
            /// SE_63
            /// </summary>
            public const string SE_63 = "se63";

            /// <summary>
            /// SE_64
            /// </summary>
            public const string SE_64 = "se64";

            /// <summary>
            /// SE_65
            /// </summary>
            public const string SE_65 = "se65";

            /// <summary>
            /// SE_66
            /// </summary>
            public const string SE_66 = "se66";

            /// <summary>
            /// SE_67
            /// </summary>
            public const string SE_67 = "se67";

            /// <summary>
            /// SE_68
            /// </summary>
            public const string SE_68 = "se68";

            /// <summary>
            /// SE_69
            /// </summary>
            public const string SE_69 = "se69";

            /// <summary>
            /// SE_70
            /// </summary>
            public const string SE_70 = "se70";

            /// <summary>
            /// SE_71
            /// </summary>
            public const string SE_71 = "se71";

            /// <summary>
            /// SE_72
            /// </summary>
            public const string SE_72 = "se72";

            /// <summary>
            /// SE_73
            /// </summary>
            public const string SE_73 = "se73";

            /// <summary>
            /// SE_74
            /// </summary>
            public const string SE_74 = "se74";

            /// <summary>
            /// SE_75
            /// </summary>
            public const string SE_75 = "se75";

            /// <summary>
            /// SE_76
            /// </summary>
            public const string SE_76 = "se76";

            /// <summary>
            /// SE_77
            /// </summary>
            public const string SE_77 = "se77";

            /// <summary>
            /// SE_78
            /// </summary>
            public const string SE_78 = "se78";

            /// <summary>
            /// SE_79
            /// </summary>
            public const string SE_79 = "se79";

            /// <summary>
            /// SE_80
            /// </summary>
            public const string SE_80 = "se80";

            /// <summary>
            /// SE_81
            /// </summary>
            public const string SE_81 = "se81";

            /// <summary>
            /// SE_82
            /// </summary>
            public const string SE_82 = "se82";

            /// <summary>
            /// SE_83
            /// </summary>
            public const string SE_83 = "se83";

            /// <summary>
            /// SE_84
            /// </summary>
            public const string SE_84 = "se84";

            /// <summary>
            /// SE_85
            /// </summary>
            public const string SE_85 = "se85";


            /// <summary>
            /// ジングル_スピード
            /// </summary>
            public const string JG_00 = "jg00";

            /// <summary>
            /// ジングル_スタミナ
            /// </summary>
            public const string JG_01 = "jg01";

            /// <summary>
            /// ジングル_テクニック
            /// </summary>
            public const string JG_02 = "jg02";

            /// <summary>
            /// ジングル_パワー
            /// </summary>
            public const string JG_03 = "jg03";

            /// <summary>
            /// ジングル_賢さ
            /// </summary>
            public const string JG_04 = "jg04";

            /// <summary>
            /// ジングル_ガッツa
            /// </summary>
            public const string JG_05 = "jg05";

            /// <summary>
            /// ジングル_ガッツｓ
            /// </summary>
            public const string JG_06 = "jg06";

            /// <summary>
            /// ジングル_マイラックス発動成功
            /// </summary>
            public const string JG_07 = "jg07";

            /// <summary>
            /// ジングル_マイラックス発動失敗
            /// </summary>
            public const string JG_08 = "jg08";

            /// <summary>
            /// ジングル_データ貯蓄でレースで（ボーナスステージ)
            /// </summary>
            public const string JG_09 = "jg09";

            /// <summary>
            /// ジングル_デポジットレースボーナス（エキスパートレース）
            /// </summary>
            public const string JG_10 = "jg10";

            /// <summary>
            /// ジングル_デポジットレースボーナス（接戦レース）
            /// </summary>
            public const string JG_11 = "jg11";

            /// <summary>
            /// ジングル_セパレート型の特技
            /// </summary>
            public const string JG_12 = "jg12";
        }
    #endregion

        /// <summary>
        /// アプリの実行環境
        /// </summary>
        public enum APP_ENVIROMENT
        {
            /// <summary>
            /// The values are set explicitly, so reordering the members does not renumber them.
            /// default(APP_ENVIROMENT) and an uninitialised field of this type are Sandbox (0).
            /// Keep the numbers fixed if they are ever stored or compared as ints.
            /// </summary>
            Sandbox = 0,
            Release = 1,
            Review = 2,
        }
    }
}
