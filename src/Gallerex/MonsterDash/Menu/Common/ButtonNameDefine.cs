/*
 * Gives each menu button two identities, a fixed int value in the nested BUTTON enum and a name
 * string in a const field, and joins them in the static ButtonNameDictionary so code holding a
 * BUTTON value can fetch its name. Enum values are grouped by screen in blocks of hundreds, with
 * general buttons below 100 and the device back key at 1000. The dictionary is built once, when
 * the class is first initialized, from the const strings. The consts are fixed at compile time, so
 * at run time nothing here depends on the order in which members are read.
 */
namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// Has no instance members, so everything is reached through the type name. The dictionary's
    /// collection initializer calls Add for each pair, so a repeated key would throw
    /// ArgumentException during static initialization, and every later use of the dictionary would
    /// then fail with TypeInitializationException. Reading a const does not trigger that
    /// initialization, because const values are copied into the calling code at compile time. The
    /// field is readonly, but that only stops reassignment: the Dictionary it points to still
    /// accepts Add and Remove from any caller.
    /// </summary>
    public class ButtonNameDefine
    {
        /// <summary>ボタン列挙型</summary>
        public enum BUTTON : int
        {
            /// <summary>
            /// Negative sentinel, which is why the underlying type has to be the signed int
            /// declared above. It is the one member left out of ButtonNameDictionary, so indexing
            /// with it throws KeyNotFoundException, while TryGetValue returns false with a null
            /// name. Enum.GetValues sorts members by unsigned magnitude, so -1 (0xFFFFFFFF) comes
            /// back last, after BACK_KEY, not first.
            /// </summary>
            INVALID = -1,               // 無効な値
            /// <summary>
            /// Zero is default(BUTTON), so an unassigned BUTTON field or array slot reads as CLOSE
            /// rather than INVALID. Code that needs a "no button yet" state has to set INVALID
            /// explicitly.
            /// </summary>
            CLOSE = 0,                  // 閉じる
            /// <summary>
            /// YES, NO and OK sit at 1 to 3. The consts below are declared in a different order,
            /// which has no effect because each dictionary pair names its const directly.
            /// </summary>
            YES = 1,                    // はい
            NO = 2,                     // いいえ
            OK = 3,                     // OK
            /// <summary>
            /// BANNER (4) is a separate member from HOME_BANNER (170), and their names "Banner" and
            /// "HomeBannerBtn" also differ, so the two never resolve to the same string.
            /// </summary>
            BANNER = 4,                 // バナー
            BACK = 5,                   // 戻る
            /// <summary>
            /// BACK (5), BACK_SCENE (6) and BACK_KEY (1000) are three separate members with three
            /// separate names, so handling one value does not cover the others.
            /// </summary>
            BACK_SCENE = 6,             // 戻る(シーン)
            /// <summary>
            /// CANCEL (7) is distinct from NO (2) and CLOSE (0), each with its own name, so a check
            /// keyed on one of these values does not match the others.
            /// </summary>
            CANCEL = 7,                 // キャンセル

            /// <summary>
            /// Declared out of numeric order. Because values are explicit, moving lines never
            /// renumbers anything, but 32 is taken here, between SORT_CONDITION_MONSTER_ID (31) and
            /// SORT_CONDITION_PLAYER_RANK (33). With it, -1 and every value from 0 to 36 are in
            /// use, so the next free value in the general group is 37.
            /// </summary>
            SUBMIT = 32,                // 決定

            /// <summary>
            /// START through SORT_CONDITION_MONSTER_ID fill 8 to 31 without gaps, each one higher
            /// than the line before it.
            /// </summary>
            START = 8,                  // スタートボタン
            RESET = 9,                  // リセット
            SORT = 10,                  // ソート
            /// <summary>
            /// The eight attribute filters take 11 to 18 in the same order as the digit after "1_"
            /// in their names: the value minus 11 gives that digit. For example, FIRE is 12 with
            /// "1_1_FireCheck", and DARK is 18 with "1_7_DarkCheck".
            /// </summary>
            SORT_ATTRIBUTE_ALL = 11,    // ソート属性_全て
            SORT_ATTRIBUTE_FIRE = 12,   // ソート属性_炎
            SORT_ATTRIBUTE_WATER = 13,  // ソート属性_水
            SORT_ATTRIBUTE_WOOD = 14,   // ソート属性_木
            SORT_ATTRIBUTE_EARTH = 15,  // ソート属性_土
            SORT_ATTRIBUTE_METAL = 16,  // ソート属性_金
            SORT_ATTRIBUTE_LIGHT = 17,  // ソート属性_光
            SORT_ATTRIBUTE_DARK = 18,   // ソート属性_闇
            /// <summary>
            /// SKIP at 19 falls just past the attribute run (11 to 18) and just before the first
            /// sort-condition run (20 to 26). A range test on either side therefore has to stop at
            /// 18 or start at 20.
            /// </summary>
            SKIP = 19,                  // スキップ
            /// <summary>
            /// Sort conditions are split across three runs: 20 to 26, then 30 and 31, then 33 to 36
            /// after SUBMIT. A single range test such as 20 to 26 misses MUID, MONSTER_ID and the
            /// four player conditions. Listing the members explicitly is the only way to cover all
            /// thirteen.
            /// </summary>
            SORT_CONDITION_ATTRIBUTE = 20,      // ソート条件_属性
            SORT_CONDITION_RARITY = 21,         // ソート条件_レアリティ
            SORT_CONDITION_SPEED = 22,          // ソート条件_スピード
            SORT_CONDITION_STAMINA = 23,        // ソート条件_スタミナ
            SORT_CONDITION_PROPERTY = 24,       // ソート条件_特性
            SORT_CONDITION_LEADER_SKILL = 25,   // ソート条件_リーダースキル
            SORT_CONDITION_ACTION_SKILL = 26,   // ソート条件_アクションスキル
            /// <summary>
            /// NEXT, RELOAD and TERMS_OF_USE occupy 27 to 29, between the first and second runs of
            /// sort conditions.
            /// </summary>
            NEXT = 27,                 // NEXT
            RELOAD = 28,                 // リロード
            TERMS_OF_USE = 29,                  // 利用規約
            SORT_CONDITION_MUID = 30,           //ソート条件_MuId
            SORT_CONDITION_MONSTER_ID = 31,     //ソート条件_MonsterID

            /// <summary>
            /// These four take 33 to 36, directly after SUBMIT, and are the highest values in the
            /// general group.
            /// </summary>
            SORT_CONDITION_PLAYER_RANK = 33,    //ソート条件_プレイヤーランク
            SORT_CONDITION_LAST_PLAY = 34,      //ソート条件_最終プレイ順
            SORT_CONDITION_DASH_VALUE = 35,     //ソート条件_ダッシュ力
            SORT_CONDITION_PLAYER_LEVEL = 36,   //ソート条件_プレイヤーレベル

            /// <summary>
            /// Registration buttons use 50, 51, 54 and 55. Because 52 and 53 are unassigned,
            /// casting either to BUTTON gives an unnamed value that the dictionary does not hold.
            /// </summary>
            REGIST_TAKEOVER = 50,               //登録_引き継ぎ
            REGIST_SELECT_MONSTER = 51,         //登録_モンスター選択
            REGIST_AGREE = 54,                  //登録_同意する
            REGIST_DISAGREE = 55,               //登録_同意しない

            // ホーム
            HOME_NOTICE = 100,                  // ホーム_お知らせボタン
            // メールボックス
            HOME_MAIL_BOX = 120,                // メールボックスを開くボタン
            /// <summary>
            /// Mail box members fill 120 to 123. Values 101 to 119 are unused in the home block.
            /// </summary>
            HOME_MAIL_ITEM = 121,               // メールボックスのメールアイテムボタン
            HOME_MAIL_BOX_BULK_DELETE = 122,    // メールボックスのメール一括削除ボタン
            /// <summary>
            /// BULK_RECEIPT (123) is the highest mail value, and 124 to 130 stay free before the
            /// time-attack run.
            /// </summary>
            HOME_MAIL_BOX_BULK_RECEIPT = 123,   // メールボックスのメール一括受け取りボタン
            // タイムアタックトップ
            HOME_TIME_ATTACK_TOP_SWITCH_BTN = 131,      // タイムアタックトップ切り替えボタン
            /// <summary>
            /// Time-attack members run 131 to 135, leaving 130 unused. The last one is named
            /// _RANKING_JUMP_BTN rather than _TOP_..., and its string "TimeAttackRankingJumpBtn"
            /// also has no "Top".
            /// </summary>
            HOME_TIME_ATTACK_TOP_REWARD_BTN = 132,      // タイムアタックトップ報酬ボタン
            HOME_TIME_ATTACK_TOP_ENTRY_BTN = 133,       // タイムアタックトップ参加ボタン
            HOME_TIME_ATTACK_TOP_RANKING_BTN = 134,     // タイムアタックトップランキングボタン
            HOME_TIME_ATTACK_RANKING_JUMP_BTN = 135,    // タイムアタックトップランキングジャンプボタン
            // ミッション
            HOME_MISSION = 140,                         // ホーム_ミッションボタン
            /// <summary>
            /// Mission members fill 140 to 144, one value per action, each with its own name.
            /// </summary>
            HOME_MISSION_ITEM = 141,                    // ミッションのミッションアイテムボタン
            HOME_MISSION_SWITCH_RECEIVE_KIND = 142,     // 受取種別切替
            HOME_MISSION_CHALLENGE = 143,               // 挑戦する
            /// <summary>
            /// RECEIVE_REWARD (144) ends the mission run, and 145 to 149 are free.
            /// </summary>
            HOME_MISSION_RECEIVE_REWARD = 144,          // 報酬受取
            // その他ホームボタン
            HOME_RANK_BADGE = 150,              // ランクバッジボタン
            /// <summary>
            /// Rank badge, event, banner and other each take the first value of their own ten (150,
            /// 160, 170, 180), and the rest of each ten is unused.
            /// </summary>
            HOME_EVENT = 160,                   // イベントボタン
            HOME_BANNER = 170,                  // 告知板・バナーボタン
            HOME_OTHER = 180,                   // その他機能ボタン

            /// <summary>
            /// 199 is the last value of the home hundred and the monster block begins at 200, so
            /// any home members added later have to fit into the gaps below 199.
            /// </summary>
            HOME_RACE = 199,                 //レーストップボタン

            // モンスター
            MONSTER_TEAM_EDIT = 200,            // モンスター_チーム編成ボタン
            /// <summary>
            /// Monster values fill 200 to 210 with no gaps. The first seven follow the same order
            /// as the numeric prefixes in their names.
            /// </summary>
            MONSTER_FUSION = 201,               // モンスター_融合ボタン
            MONSTER_EVOLUTION = 202,            // モンスター_進化ボタン
            MONSTER_SALE = 203,                 // モンスター_売却ボタン
            MONSTER_BOX = 204,                  // モンスター_モンスターボックスボタン
            /// <summary>
            /// EVOLUTION_GOODS (205) is a separate member from EVOLUTION (202). The evolution
            /// material name further down has no member in this enum.
            /// </summary>
            MONSTER_EVOLUTION_GOODS = 205,      // モンスター_進化アイテムボタン
            MONSTER_BEASTIARY = 206,            // モンスター_モンスター図鑑ボタン
            MONSTER_FUSION_MATERIAL = 207,      // モンスター_融合の元にするキャラボタン
            /// <summary>
            /// LOCK (208) maps to "LockBtn", while OTHER_OPTION_AUTOLOCK (708) maps to
            /// "OtherAutoLock", so the two never share a name.
            /// </summary>
            MONSTER_LOCK = 208,                 // モンスター_売却不可の鍵ボタン
            MONSTER_CHANGE_ANIMATION = 209,     // モンスター_アニメーション変更
            /// <summary>
            /// 210 is the highest monster value, and nothing from 211 to 299 is assigned.
            /// </summary>
            MONSTER_TEAM_EDIT_NAME_CHANGE = 210,// モンスター_チーム編成_チーム名変更

            // レース
            RACE_SINGLE_PLAY = 300,             // レース_１人プレイボタン
            RACE_GLOBAL_MULTI_PLAY = 301,       // レース_多人数プレイ_グローバルモードボタン
            RACE_FRIEND_MULTI_PLAY = 302,       // レース_多人数プレイ_フレンドモードボタン
            RACE_HOLDING_TOURNAMENT = 303,      // レース_多人数プレイ_フレンドモード_主催ボタン
            RACE_PARTICIPATE_TOURNAMENT = 304,  // レース_多人数プレイ_フレンドモード_参加ボタン
            /// <summary>
            /// PARTY_PLAY (305) is the last play-mode value. Values 306 to 309 stay free before the
            /// code-input run starts at 310.
            /// </summary>
            RACE_PARTY_PLAY = 305,              // レース_多人数プレイ_パーティプレイボタン

            /// <summary>
            /// For ZERO through NINE the digit equals the value minus 310, so FIVE (315) gives 5
            /// and NINE (319) gives 9. CLEAR (320) continues the run but is not a digit, so any
            /// arithmetic on this range has to stop at 319.
            /// </summary>
            RACE_INPUT_CODE_ZERO = 310,         // レース_コード入力ボタン_0
            RACE_INPUT_CODE_ONE = 311,          // レース_コード入力ボタン_1
            RACE_INPUT_CODE_TWO = 312,          // レース_コード入力ボタン_2
            RACE_INPUT_CODE_THREE = 313,        // レース_コード入力ボタン_3
            RACE_INPUT_CODE_FOUR = 314,         // レース_コード入力ボタン_4
            RACE_INPUT_CODE_FIVE = 315,         // レース_コード入力ボタン_5
            RACE_INPUT_CODE_SIX = 316,          // レース_コード入力ボタン_6
            RACE_INPUT_CODE_SEVEN = 317,        // レース_コード入力ボタン_7
            RACE_INPUT_CODE_EIGHT = 318,        // レース_コード入力ボタン_8
            RACE_INPUT_CODE_NINE = 319,         // レース_コード入力ボタン_9
            /// <summary>
            /// CLEAR maps to the short name "ClearBtn". No other constant here uses that string, so
            /// a lookup by name finds only this member.
            /// </summary>
            RACE_INPUT_CODE_CLEAR = 320,        // レース_コード入力ボタン_クリア

            /// <summary>
            /// Stage, helper and party buttons fill 330 to 340 with no gaps, and 321 to 329 are
            /// unused.
            /// </summary>
            RACE_STAGE_SELECT = 330,            // レース_ステージ選択
            RACE_STAGE_SELECT_SUB = 331,        // レース_ステージ選択_サブ
            /// <summary>
            /// HELPER_SELECT (332) and NO_HELPER_SELECT (336) are not adjacent: the quest switch
            /// and two friend-mode buttons sit between them.
            /// </summary>
            RACE_HELPER_SELECT = 332,           // レース_ヘルパー選択
            RACE_SWITCH_QUEST_KIND = 333,       // レース_クエスト種類切替
            RACE_SHARE_FRIEND_MATCH_IN_LINE = 334, // レース_多人数プレイ_フレンドモード
                                                 //  主催ボタン_拡散メッセージ
            RACE_ENTRY_REJECT_OK = 335,          // レース_多人数プレイ_フレンドモード
                                                 //  参加拒否_OKボタン
            RACE_NO_HELPER_SELECT = 336,        // レース_ヘルパーを連れずにプレイ
            RACE_PARTY_FIND_OTHER_TOURNAMENT = 337,// 他の開催にチャレンジボタン
            RACE_HISTORY_APPLY=338,              //データ修復ボタン
            /// <summary>
            /// The two party-forming choices, 339 and 340, are the last race values, and 341 to 399
            /// are free.
            /// </summary>
            RACE_HOLD_PARTY_MATCH_CODE = 339,    // レース_パーティーを結成_対象をマッチコードで指定
            RACE_HOLD_PARTY_ANYBODY = 340,       // レース_パーティーを結成_対象を誰でもで指定

            // フレンド
            FRIEND_LIST = 600,                  // フレンドリストボタン
            /// <summary>
            /// FRIEND_INFO is 604 but is written above 601 to 603. The written order has no effect
            /// on values, and the friend block uses every value from 600 to 613.
            /// </summary>
            FRIEND_INFO = 604,                  // フレンド_友達を見るボタン
            FRIEND_SEARCH = 601,                // フレンド_友達を探すボタン
            FRIEND_REQUEST_LIST = 602,          // フレンド_友達申請一覧ボタン
            FRIEND_INVITE = 603,                // フレンド_友達を招待するボタン
            FRIEND_INVITE_LINE = 605,           // フレンド_友達を招待する_LINEボタン
            /// <summary>
            /// Invite channels are not one contiguous run: LINE, FACEBOOK, SMS and EMAIL take 605
            /// to 608, and TWITTER takes 612.
            /// </summary>
            FRIEND_INVITE_FACEBOOK = 606,       // フレンド_友達を招待する_FACEBOOKボタン
            FRIEND_INVITE_SMS = 607,            // フレンド_友達を招待する_SMSボタン
            FRIEND_INVITE_EMAIL = 608,          // フレンド_友達を招待する_EMAILボタン
            FRIEND_REQUEST_LIST_APPROVE_DENY_ALL = 609,         // 一括承認/一括拒否ボタン
            FRIEND_FAVORITE = 610,              // フレンドお気に入り
            FRIEND_DELETE = 611,                // フレンド解消
            FRIEND_INVITE_TWITTER = 612,        // フレンド_友達を招待する_TWITTERボタン
            /// <summary>
            /// MONSTER_DETAIL (613) is the highest friend value, and 614 to 699 are free.
            /// </summary>
            FRIEND_MONSTER_DETAIL = 613,        // フレンド詳細_モンスター表示

            // ショップ
            SHOP_BUY_BILLING_ITEM = 400,        // ショップ_課金アイテム購入
            SHOP_STAMINA_RECOVER = 401,         // ショップ_スタミナ回復
            SHOP_EXTENSION_MONSTER_BOX = 402,   // ショップ_モンスターボックス拡張
            SHOP_EXCHANGE_GOLD = 403,           // ショップ_アイテムをお金に売却
            /// <summary>
            /// The three age choices take 404 to 406 in order from HIGH to LOW.
            /// </summary>
            SHOP_HIGH_AGE = 404,                // ショップ_年齢選択_上位
            SHOP_MIDDLE_AGE = 405,              // ショップ_年齢選択_中位
            SHOP_LOW_AGE = 406,                 // ショップ_年齢選択_下位
            SHOP_BUY = 407,                     // ショップ_購入
            SHOP_REGULATION = 408,              // ショップ_景品表示法
            SHOP_EXCHANGE_MEDAL = 409,          // ショップ_メダルを景品に交換
            /// <summary>
            /// The three item-selection exchange members take 410 to 412, and the plain exchange
            /// button follows at 413.
            /// </summary>
            SHOP_EXCHANGE_GOLD_ITEM = 410,      // ショップ_アイテムをお金に売却_アイテム選択
            SHOP_EXCHANGE_MEDAL_ITEM = 411,     // ショップ_メダルを景品に交換_アイテム選択
            SHOP_EXCHANGE_ITEM_ITEM = 412,      // ショップ_メダルを景品に交換_景品選択
            /// <summary>
            /// This member shares its description with SHOP_EXCHANGE_MEDAL (409), but the two are
            /// separate members that map to "ExchangeItemBtn" and "ExchangeMedalBtn".
            /// </summary>
            SHOP_EXCHANGE_ITEM      = 413,      // ショップ_メダルを景品に交換

            // ガチャ
            GACHA_EVENT_SINGLE = 500,           // ガチャ_イベントガチャの１回ボタン
            GACHA_EVENT_MULTI = 501,            // ガチャ_イベントガチャの１１回ボタン
            GACHA_PREMIUM_SINGLE = 502,         // ガチャ_ドリームガチャの１回ボタン
            GACHA_PREMIUM_MULTI = 503,          // ガチャ_ドリームガチャの１１回ボタン
            GACHA_NORMAL_SINGLE = 504,          // ガチャ_ノーマルガチャの１回ボタン
            GACHA_NORMAL_MULTI = 505,           // ガチャ_ノーマルガチャの１１回ボタン
            /// <summary>
            /// GACHA_RUN (506) and GACHA_GO_SHOP (507) follow the three pairs and belong to none of
            /// them. The normal free gacha name declared below has no value in this enum.
            /// </summary>
            GACHA_RUN = 506,                    // ガチャ_ガチャを回す
            GACHA_GO_SHOP = 507,                // ガチャ_ショップへ
            // その他
            OTHER_USERINFO = 700,               // その他_ユーザ情報
            OTHER_USERINFO_USERID = 701,        // その他_ユーザIDをコピー
            OTHER_USERINFO_BUYHISTORY = 702,    // その他_課金履歴
            OTHER_USERINFO_CHANGEUSERNAME = 703,// その他_プレイヤー名変更
            OTHER_USERINFO_RECORD = 704,        // その他_記録
            /// <summary>
            /// The three name-change results are 724, 725 and 732, which are not consecutive, so
            /// they cannot be tested as a single range.
            /// </summary>
            OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD=724,     //プレイヤー名変更　禁止ワード
            OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED = 725,     //プレイヤー名変更　未入力
            OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR = 732,   //プレイヤー名変更　エラー
            /// <summary>
            /// OTHER_OPTION (705) is followed by its three settings at 706 to 708.
            /// </summary>
            OTHER_OPTION = 705,                 // その他_オプション
            OTHER_OPTION_SOUND = 706,           // その他_オプション_サウンド
            OTHER_OPTION_EFFECTSKIP = 707,      // その他_オプション_エフェクトスキップ
            OTHER_OPTION_AUTOLOCK=708,          // その他_オプション_自動でロックする設定
            OTHER_INVITECODE = 709,             // その他_招待コード入力
            /// <summary>
            /// The invite-code results take 726 and 727, directly after the first two name-change
            /// results.
            /// </summary>
            OTHER_INVITECODE_RESULT_ERROR = 726,     // その他_招待コード入力リザルトエラー
            OTHER_INVITECODE_RESULT_SUCCESS = 727,     // その他_招待コード入力リザルト成功
            OTHER_SERIALCODE = 710,             // その他_シリアルコード入力
            /// <summary>
            /// The serial-code results take 728 and 729, and the data-migration results follow at
            /// 730 and 731.
            /// </summary>
            OTHER_SERIALCODE_RESULT_ERROR = 728,     // その他_シリアルコード入力リザルトエラー
            OTHER_SERIALCODE_RESULT_SUCCESS = 729,     // その他_シリアルコード入力リザルト成功
            OTHER_SUPPORT = 711,                // その他_よくある質問
            OTHER_REVIEW = 712,                 // その他_レビューをしてみよう!
            OTHER_OFFICIALSITE = 713,           // その他_公式サイトへ
            OTHER_OFFICIALTWITTER = 714,        // その他_公式twitterへ
            OTHER_GOTITLE = 715,                // その他_タイトルへ
            OTHER_DATA_MIGRATION = 716,         // その他_データ引き継ぎ
            /// <summary>
            /// 730 and 731 are written under DATA_MIGRATION (716), yet their values are higher than
            /// every OTHER_OTHER member (717 to 723).
            /// </summary>
            OTHER_DATA_MIGRATION_RESULT_ERROR = 730, // その他_データ引き継ぎ_リザルト_エラー
            OTHER_DATA_MIGRATION_SHOW_CODE = 731, // その他_データ引き継ぎ_リザルト_引き継ぎコード表示
            OTHER_OTHER = 717,                  // その他_その他
            /// <summary>
            /// The six OTHER_OTHER_ members take 718 to 723 in a single run.
            /// </summary>
            OTHER_OTHER_USERPOLICY = 718,       // その他_その他_利用規約
            OTHER_OTHER_LAW1 = 719,             // その他_その他_特定商取引法
            OTHER_OTHER_LAW2 = 720,             // その他_その他_資金決済法
            OTHER_OTHER_PRIVACYPOLICY = 721,    // その他_その他_プライバシーポリシー
            OTHER_OTHER_CREDITTITLE = 722,      // その他_その他_クレジット情報
            OTHER_OTHER_COPYRIGHT = 723,        // その他_その他_権利表記
            /// <summary>
            /// CAPTURE_SITE takes 733, the highest value in the 700s, and 734 to 899 are free.
            /// </summary>
            OTHER_CAPTURE_SITE = 733,           // その他_プレゼントコードの確認サイト

            // ダイアログ　(ユニティ側から再生可能)
            DIALOG_LEFT = 900,                  // ダイアログ_左のボタン
            DIALOG_RIGHT = 901,                 // ダイアログ_右のボタン

            // Android端末のボタン系
            BACK_KEY = 1000,                    // 戻るキー
        }

        // ボタン名称参照用のディクショナリ
        public static readonly System.Collections.Generic.Dictionary<BUTTON, string> ButtonNameDictionary
            = new System.Collections.Generic.Dictionary<BUTTON, string>() 
            {
                {BUTTON.CLOSE, CLOSE},
                {BUTTON.YES, YES},
                {BUTTON.NO, NO},
                {BUTTON.OK, OK},
                {BUTTON.BANNER, BANNER},
                {BUTTON.BACK, BACK},
                {BUTTON.NEXT, NEXT},
                {BUTTON.RELOAD, RELOAD},
                {BUTTON.BACK_SCENE, BACK_SCENE},
                {BUTTON.CANCEL, CANCEL},
                {BUTTON.SUBMIT, SUBMIT},
                {BUTTON.START, START},
                {BUTTON.RESET, RESET},
                {BUTTON.SORT, SORT},
                {BUTTON.SORT_ATTRIBUTE_ALL, SORT_ATTRIBUTE_ALL},
                {BUTTON.SORT_ATTRIBUTE_FIRE, SORT_ATTRIBUTE_FIRE},
                {BUTTON.SORT_ATTRIBUTE_WATER, SORT_ATTRIBUTE_WATER},
                {BUTTON.SORT_ATTRIBUTE_WOOD, SORT_ATTRIBUTE_WOOD},
                {BUTTON.SORT_ATTRIBUTE_EARTH, SORT_ATTRIBUTE_EARTH},
                {BUTTON.SORT_ATTRIBUTE_METAL, SORT_ATTRIBUTE_METAL},
                {BUTTON.SORT_ATTRIBUTE_LIGHT, SORT_ATTRIBUTE_LIGHT},
                {BUTTON.SORT_ATTRIBUTE_DARK, SORT_ATTRIBUTE_DARK},
                {BUTTON.SKIP, SKIP},
                {BUTTON.SORT_CONDITION_ATTRIBUTE, SORT_CONDITION_ATTRIBUTE},
                {BUTTON.SORT_CONDITION_RARITY, SORT_CONDITION_RARITY},
                {BUTTON.SORT_CONDITION_SPEED, SORT_CONDITION_SPEED},
                {BUTTON.SORT_CONDITION_STAMINA, SORT_CONDITION_STAMINA},
                {BUTTON.SORT_CONDITION_PROPERTY, SORT_CONDITION_PROPERTY},
                {BUTTON.SORT_CONDITION_LEADER_SKILL, SORT_CONDITION_LEADER_SKILL},
                {BUTTON.SORT_CONDITION_ACTION_SKILL, SORT_CONDITION_ACTION_SKILL},

                {BUTTON.TERMS_OF_USE, TERMS_OF_USE},
                {BUTTON.SORT_CONDITION_MUID, SORT_CONDITION_MUID},
                {BUTTON.SORT_CONDITION_MONSTER_ID, SORT_CONDITION_MONSTER_ID},

                {BUTTON.SORT_CONDITION_PLAYER_RANK, SORT_CONDITION_PLAYER_RANK},
                {BUTTON.SORT_CONDITION_LAST_PLAY, SORT_CONDITION_LAST_PLAY},
                {BUTTON.SORT_CONDITION_DASH_VALUE, SORT_CONDITION_DASH_VALUE},
                {BUTTON.SORT_CONDITION_PLAYER_LEVEL, SORT_CONDITION_PLAYER_LEVEL},

                {BUTTON.REGIST_AGREE,REGIST_AGREE},
                {BUTTON.REGIST_DISAGREE,REGIST_DISAGREE},
                {BUTTON.REGIST_TAKEOVER,REGIST_TAKEOVER},
                {BUTTON.REGIST_SELECT_MONSTER,REGIST_SELECT_MONSTER},

                {BUTTON.HOME_RACE, HOME_RACE},
                {BUTTON.HOME_NOTICE, HOME_NOTICE},
                {BUTTON.HOME_MAIL_BOX, HOME_MAIL_BOX},
                {BUTTON.HOME_MAIL_ITEM, HOME_MAIL_ITEM},
                {BUTTON.HOME_MAIL_BOX_BULK_DELETE, HOME_MAIL_BOX_BULK_DELETE},
                {BUTTON.HOME_MAIL_BOX_BULK_RECEIPT, HOME_MAIL_BOX_BULK_RECEIPT},
                {BUTTON.HOME_TIME_ATTACK_TOP_SWITCH_BTN, HOME_TIME_ATTACK_TOP_SWITCH_BTN},
                {BUTTON.HOME_TIME_ATTACK_TOP_REWARD_BTN, HOME_TIME_ATTACK_TOP_REWARD_BTN},
                {BUTTON.HOME_TIME_ATTACK_TOP_ENTRY_BTN, HOME_TIME_ATTACK_TOP_ENTRY_BTN},
                {BUTTON.HOME_TIME_ATTACK_TOP_RANKING_BTN, HOME_TIME_ATTACK_TOP_RANKING_BTN},
                {BUTTON.HOME_TIME_ATTACK_RANKING_JUMP_BTN, HOME_TIME_ATTACK_RANKING_JUMP_BTN},
                {BUTTON.HOME_MISSION, HOME_MISSION},
                {BUTTON.HOME_MISSION_ITEM, HOME_MISSION_ITEM},
                {BUTTON.HOME_MISSION_SWITCH_RECEIVE_KIND, HOME_MISSION_SWITCH_RECEIVE_KIND},
                {BUTTON.HOME_MISSION_CHALLENGE, HOME_MISSION_CHALLENGE},
                {BUTTON.HOME_MISSION_RECEIVE_REWARD, HOME_MISSION_RECEIVE_REWARD},
                {BUTTON.HOME_RANK_BADGE, HOME_RANK_BADGE},
                {BUTTON.HOME_EVENT, HOME_EVENT},
                {BUTTON.HOME_BANNER, HOME_BANNER},
                {BUTTON.HOME_OTHER, HOME_OTHER},

                {BUTTON.MONSTER_TEAM_EDIT, MONSTER_TEAM_EDIT},
                {BUTTON.MONSTER_FUSION, MONSTER_FUSION},
                {BUTTON.MONSTER_EVOLUTION, MONSTER_EVOLUTION},
                {BUTTON.MONSTER_SALE, MONSTER_SALE},
                {BUTTON.MONSTER_BOX, MONSTER_BOX},
                {BUTTON.MONSTER_EVOLUTION_GOODS, MONSTER_EVOLUTION_GOODS},
                {BUTTON.MONSTER_BEASTIARY, MONSTER_BEASTIARY},
                {BUTTON.MONSTER_FUSION_MATERIAL, MONSTER_FUSION_MATERIAL},
                {BUTTON.MONSTER_LOCK, MONSTER_LOCK},
                {BUTTON.MONSTER_CHANGE_ANIMATION, MONSTER_CHANGE_ANIMATION},
                {BUTTON.MONSTER_TEAM_EDIT_NAME_CHANGE, MONSTER_TEAM_EDIT_NAME_CHANGE},

                {BUTTON.RACE_SINGLE_PLAY, RACE_SINGLE_PLAY},
                {BUTTON.RACE_GLOBAL_MULTI_PLAY, RACE_GLOBAL_MULTI_PLAY},
                {BUTTON.RACE_FRIEND_MULTI_PLAY, RACE_FRIEND_MULTI_PLAY},
                {BUTTON.RACE_HOLDING_TOURNAMENT, RACE_HOLDING_TOURNAMENT},
                {BUTTON.RACE_PARTICIPATE_TOURNAMENT, RACE_PARTICIPATE_TOURNAMENT},
                {BUTTON.RACE_PARTY_PLAY, RACE_PARTY_PLAY},
                {BUTTON.RACE_INPUT_CODE_ONE, RACE_INPUT_CODE_ONE},
                {BUTTON.RACE_INPUT_CODE_TWO, RACE_INPUT_CODE_TWO},
                {BUTTON.RACE_INPUT_CODE_THREE, RACE_INPUT_CODE_THREE},
                {BUTTON.RACE_INPUT_CODE_FOUR, RACE_INPUT_CODE_FOUR},
                {BUTTON.RACE_INPUT_CODE_FIVE, RACE_INPUT_CODE_FIVE},
                {BUTTON.RACE_INPUT_CODE_SIX, RACE_INPUT_CODE_SIX},
                {BUTTON.RACE_INPUT_CODE_SEVEN, RACE_INPUT_CODE_SEVEN},
                {BUTTON.RACE_INPUT_CODE_EIGHT, RACE_INPUT_CODE_EIGHT},
                {BUTTON.RACE_INPUT_CODE_NINE, RACE_INPUT_CODE_NINE},
                {BUTTON.RACE_INPUT_CODE_ZERO, RACE_INPUT_CODE_ZERO},
                {BUTTON.RACE_INPUT_CODE_CLEAR, RACE_INPUT_CODE_CLEAR},
                {BUTTON.RACE_STAGE_SELECT, RACE_STAGE_SELECT},
                {BUTTON.RACE_STAGE_SELECT_SUB, RACE_STAGE_SELECT_SUB},
                {BUTTON.RACE_HELPER_SELECT, RACE_HELPER_SELECT},
                {BUTTON.RACE_SWITCH_QUEST_KIND, RACE_SWITCH_QUEST_KIND},
                {BUTTON.RACE_SHARE_FRIEND_MATCH_IN_LINE, RACE_SHARE_FRIEND_MATCH_IN_LINE},
                {BUTTON.RACE_ENTRY_REJECT_OK, RACE_ENTRY_REJECT_OK},
                {BUTTON.RACE_NO_HELPER_SELECT, RACE_NO_HELPER_SELECT},
                {BUTTON.RACE_PARTY_FIND_OTHER_TOURNAMENT, RACE_PARTY_FIND_OTHER_TOURNAMENT},
                {BUTTON.RACE_HISTORY_APPLY, RACE_HISTORY_APPLY},
                {BUTTON.RACE_HOLD_PARTY_MATCH_CODE, RACE_HOLD_PARTY_MATCH_CODE},
                {BUTTON.RACE_HOLD_PARTY_ANYBODY, RACE_HOLD_PARTY_ANYBODY},

                {BUTTON.SHOP_BUY_BILLING_ITEM, SHOP_BUY_BILLING_ITEM},
                {BUTTON.SHOP_STAMINA_RECOVER, SHOP_STAMINA_RECOVER},
                {BUTTON.SHOP_EXTENSION_MONSTER_BOX, SHOP_EXTENSION_MONSTER_BOX},
                {BUTTON.SHOP_EXCHANGE_GOLD, SHOP_EXCHANGE_GOLD},
                {BUTTON.SHOP_HIGH_AGE, SHOP_HIGH_AGE},
                {BUTTON.SHOP_MIDDLE_AGE, SHOP_MIDDLE_AGE},
                {BUTTON.SHOP_LOW_AGE, SHOP_LOW_AGE},
                {BUTTON.SHOP_BUY, SHOP_BUY},
                {BUTTON.SHOP_REGULATION, SHOP_REGULATION},
                {BUTTON.SHOP_EXCHANGE_MEDAL, SHOP_EXCHANGE_MEDAL},
                {BUTTON.SHOP_EXCHANGE_GOLD_ITEM, SHOP_EXCHANGE_GOLD_ITEM},
                {BUTTON.SHOP_EXCHANGE_MEDAL_ITEM, SHOP_EXCHANGE_MEDAL_ITEM},
                {BUTTON.SHOP_EXCHANGE_ITEM_ITEM, SHOP_EXCHANGE_ITEM_ITEM},
                {BUTTON.SHOP_EXCHANGE_ITEM ,        SHOP_EXCHANGE_ITEM},

                {BUTTON.GACHA_EVENT_SINGLE, GACHA_EVENT_SINGLE},
                {BUTTON.GACHA_EVENT_MULTI, GACHA_EVENT_MULTI},
                {BUTTON.GACHA_PREMIUM_SINGLE, GACHA_PREMIUM_SINGLE},
                {BUTTON.GACHA_PREMIUM_MULTI, GACHA_PREMIUM_MULTI},
                {BUTTON.GACHA_NORMAL_SINGLE, GACHA_NORMAL_SINGLE},
                {BUTTON.GACHA_NORMAL_MULTI, GACHA_NORMAL_MULTI},
                {BUTTON.GACHA_RUN, GACHA_RUN},
                {BUTTON.GACHA_GO_SHOP, GACHA_GO_SHOP},

                {BUTTON.FRIEND_LIST, FRIEND_LIST},
                {BUTTON.FRIEND_INFO, FRIEND_INFO},
                {BUTTON.FRIEND_SEARCH, FRIEND_SEARCH},
                {BUTTON.FRIEND_REQUEST_LIST, FRIEND_REQUEST_LIST},
                {BUTTON.FRIEND_INVITE, FRIEND_INVITE},
                {BUTTON.FRIEND_INVITE_LINE, FRIEND_INVITE_LINE},
                {BUTTON.FRIEND_INVITE_FACEBOOK, FRIEND_INVITE_FACEBOOK},
                {BUTTON.FRIEND_INVITE_TWITTER,FRIEND_INVITE_TWITTER},
                {BUTTON.FRIEND_INVITE_SMS, FRIEND_INVITE_SMS},
                {BUTTON.FRIEND_INVITE_EMAIL, FRIEND_INVITE_EMAIL},
                {BUTTON.FRIEND_REQUEST_LIST_APPROVE_DENY_ALL, FRIEND_REQUEST_LIST_APPROVE_DENY_ALL},
                {BUTTON.FRIEND_FAVORITE, FRIEND_FAVORITE},
                {BUTTON.FRIEND_DELETE,FRIEND_DELETE},
                {BUTTON.FRIEND_MONSTER_DETAIL,FRIEND_MONSTER_DETAIL},
                {BUTTON.OTHER_USERINFO, OTHER_USERINFO},
                {BUTTON.OTHER_USERINFO_USERID, OTHER_USERINFO_USERID},
                {BUTTON.OTHER_USERINFO_BUYHISTORY, OTHER_USERINFO_BUYHISTORY},
                {BUTTON.OTHER_USERINFO_CHANGEUSERNAME, OTHER_USERINFO_CHANGEUSERNAME},
                {BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD,OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD},
                {BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED,OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED},
                {BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR,OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR},
                {BUTTON.OTHER_USERINFO_RECORD, OTHER_USERINFO_RECORD},
                {BUTTON.OTHER_OPTION, OTHER_OPTION},
                {BUTTON.OTHER_OPTION_SOUND, OTHER_OPTION_SOUND},
                {BUTTON.OTHER_OPTION_EFFECTSKIP, OTHER_OPTION_EFFECTSKIP},
                {BUTTON.OTHER_OPTION_AUTOLOCK, OTHER_OPTION_AUTOLOCK},
                {BUTTON.OTHER_INVITECODE, OTHER_INVITECODE},
                {BUTTON.OTHER_INVITECODE_RESULT_ERROR,OTHER_INVITECODE_RESULT_ERROR},
                {BUTTON.OTHER_INVITECODE_RESULT_SUCCESS,OTHER_INVITECODE_RESULT_SUCCESS},
                {BUTTON.OTHER_SERIALCODE, OTHER_SERIALCODE},
                {BUTTON.OTHER_SERIALCODE_RESULT_ERROR,OTHER_SERIALCODE_RESULT_ERROR},
                {BUTTON.OTHER_SERIALCODE_RESULT_SUCCESS,OTHER_SERIALCODE_RESULT_SUCCESS},
                {BUTTON.OTHER_SUPPORT, OTHER_SUPPORT},
                {BUTTON.OTHER_REVIEW, OTHER_REVIEW},
                {BUTTON.OTHER_OFFICIALSITE, OTHER_OFFICIALSITE},
                {BUTTON.OTHER_OFFICIALTWITTER, OTHER_OFFICIALTWITTER},
                {BUTTON.OTHER_GOTITLE, OTHER_GOTITLE},
                {BUTTON.OTHER_DATA_MIGRATION, OTHER_DATA_MIGRATION},
                {BUTTON.OTHER_DATA_MIGRATION_RESULT_ERROR, OTHER_DATA_MIGRATION_RESULT_ERROR},
                {BUTTON.OTHER_DATA_MIGRATION_SHOW_CODE, OTHER_DATA_MIGRATION_SHOW_CODE},
                {BUTTON.OTHER_OTHER, OTHER_OTHER},
                {BUTTON.OTHER_OTHER_USERPOLICY, OTHER_OTHER_USERPOLICY},
                {BUTTON.OTHER_OTHER_LAW1, OTHER_OTHER_LAW1},
                {BUTTON.OTHER_OTHER_LAW2, OTHER_OTHER_LAW2},
                {BUTTON.OTHER_OTHER_PRIVACYPOLICY, OTHER_OTHER_PRIVACYPOLICY},
                {BUTTON.OTHER_OTHER_CREDITTITLE, OTHER_OTHER_CREDITTITLE},
                {BUTTON.OTHER_OTHER_COPYRIGHT, OTHER_OTHER_COPYRIGHT},
                {BUTTON.OTHER_CAPTURE_SITE, OTHER_CAPTURE_SITE},

                {BUTTON.DIALOG_LEFT, DIALOG_LEFT},
                {BUTTON.DIALOG_RIGHT, DIALOG_RIGHT},

                {BUTTON.BACK_KEY, BACK_KEY},
            };

        //ボタン名称
        public const string CLOSE = "CloseBtn";                                 // 閉じるボタン
        /// <summary>
        /// The dictionary above reads these consts before they are declared. That works because
        /// const values are fixed at compile time. A static readonly string declared here instead
        /// would still be null when the dictionary initializer ran, because static initializers run
        /// in textual order, and the dictionary would store a null name.
        /// </summary>
        public const string OK = "OKBtn";                                       // OKボタン
        public const string YES = "YesBtn";                                     // YESボタン
        public const string NO = "NoBtn";                                       // NOボタン
        /// <summary>
        /// Declared before BANNER here but numbered 32 in the enum. The dictionary pairs members by
        /// name, so const order never changes which string a member gets.
        /// </summary>
        public const string SUBMIT = "SubmitBtn";                               // 決定ボタン
        /// <summary>
        /// One of the few names without a "Btn" suffix, so a name cannot always be derived by
        /// appending "Btn" to a word.
        /// </summary>
        public const string BANNER = "Banner";                                  // バナー
        public const string BACK = "BackBtn";                                   // BACKボタン
        public const string NEXT = "NextBtn";                                   // NEXTボタン
        public const string RELOAD = "ReloadBtn";                               // リロードボタン
        /// <summary>
        /// "BackBtn", "BackSceneBtn" and "BackKeyBtn" all start with "Back", so a prefix test on
        /// "Back" catches BACK, BACK_SCENE and BACK_KEY alike. Only an exact comparison tells them
        /// apart.
        /// </summary>
        public const string BACK_SCENE = "BackSceneBtn";                        // BACK_SCENEボタン
        public const string CANCEL = "CancelBtn";                               // キャンセルボタン
        public const string START = "StartBtn";                                 // スタートボタン
        public const string RESET = "ResetBtn";                                 // リセットボタン
        public const string SORT = "SortBtn";                                   // ソートボタン
        /// <summary>
        /// All eight filter names start with "1_" and are followed by a digit from 0 to 7. An
        /// ordinal sort of these strings therefore puts them in the same order as their enum
        /// values.
        /// </summary>
        public const string SORT_ATTRIBUTE_ALL = "1_0_AllCheck";                // 属性で表示_全て
        public const string SORT_ATTRIBUTE_FIRE = "1_1_FireCheck";              // 属性で表示_炎
        public const string SORT_ATTRIBUTE_WATER = "1_2_WaterCheck";            // 属性で表示_水
        public const string SORT_ATTRIBUTE_WOOD = "1_3_WoodCheck";              // 属性で表示_木
        public const string SORT_ATTRIBUTE_EARTH = "1_4_EarthCheck";            // 属性で表示_土
        public const string SORT_ATTRIBUTE_METAL = "1_5_MetalCheck";            // 属性で表示_金
        public const string SORT_ATTRIBUTE_LIGHT = "1_6_LightCheck";            // 属性で表示_光
        public const string SORT_ATTRIBUTE_DARK = "1_7_DarkCheck";              // 属性で表示_闇

        public const string SKIP = "SkipBtn";                                  // スキップボタン
        /// <summary>
        /// Condition names are a plain word plus "Btn" with no group prefix, unlike the numbered
        /// attribute filter names just above.
        /// </summary>
        public const string SORT_CONDITION_ATTRIBUTE = "AttributeBtn";          // ソート条件ボタン_属性
        public const string SORT_CONDITION_RARITY = "RarityBtn";                // ソート条件ボタン_レアリティ
        public const string SORT_CONDITION_SPEED = "SpeedBtn";                  // ソート条件ボタン_スピード
        public const string SORT_CONDITION_STAMINA = "StaminaBtn";              // ソート条件ボタン_スタミナ
        public const string SORT_CONDITION_PROPERTY = "PropertyBtn";            // ソート条件ボタン_特性
        public const string SORT_CONDITION_LEADER_SKILL = "LeaderSkillBtn";     // ソート条件ボタン_リーダースキル
        public const string SORT_CONDITION_ACTION_SKILL = "ActionSkillBtn";     // ソート条件ボタン_アクションスキル

        public const string SORT_CONDITION_MUID = "MuIdBtn";                    // ソート条件_MuId
        public const string SORT_CONDITION_MONSTER_ID = "MonsterIdBtn";         // ソート条件_MonsterID

        /// <summary>
        /// "PlayerRankBtn" and "PlayerLevelBtn" share the prefix "Player", so they have to be
        /// compared in full to be told apart.
        /// </summary>
        public const string SORT_CONDITION_PLAYER_RANK = "PlayerRankBtn";       // ソート条件_プレイヤーランク
        public const string SORT_CONDITION_LAST_PLAY = "LastPlayBtn";           // ソート条件_最終プレイ順
        public const string SORT_CONDITION_DASH_VALUE = "DashValueBtn";         // ソート条件_ダッシュ力
        public const string SORT_CONDITION_PLAYER_LEVEL = "PlayerLevelBtn";     // ソート条件_プレイヤーレベル

        public const string TERMS_OF_USE = "TermsOfUseBtn";                     // 利用規約
        /// <summary>
        /// REGIST_SELECT_MONSTER uses "MonsterBtn", a name with no registration prefix. It differs
        /// from "MaterialBtn" and from the numbered monster menu names, so it resolves only to this
        /// member.
        /// </summary>
        public const string REGIST_TAKEOVER = "TakeOverBtn";                    // 登録_引きつぎ
        public const string REGIST_SELECT_MONSTER = "MonsterBtn";               // 登録_モンスター選択
        public const string REGIST_AGREE   = "AgreeBtn";    // 登録_同意する
        public const string REGIST_DISAGREE  = "DisgreeBtn";    // 登録_同意しない

        public const string HOME_RACE = "RaceBtn";                              // ホーム_レースボタン
        public const string HOME_NOTICE = "NoticeBtn";                          // ホーム_お知らせボタン
        public const string HOME_MAIL_BOX = "MailBoxBtn";                       // ホーム_メールボックスボタン
        /// <summary>
        /// HOME_MAIL_ITEM and HOME_MISSION_ITEM end in "ItemBtn", as several shop names do, so a
        /// suffix test on "ItemBtn" would match shop buttons too.
        /// </summary>
        public const string HOME_MAIL_ITEM = "MailItemBtn";                     // ホーム_メールアイテム
        public const string HOME_MISSION = "MissionBtn";                        // ホーム_ミッションボタン
        public const string HOME_MISSION_ITEM = "MissionItemBtn";              // ホーム_ミッションアイテム

        public const string HOME_EVENT = "EventBtn";                            // ホーム_イベントボタン
        public const string HOME_BANNER = "HomeBannerBtn";                      // ホーム_バナーボタン
        public const string HOME_OTHER = "OtherBtn";                            // ホーム_その他ボタン
        /// <summary>
        /// The bulk-action names contain no "Mail" or "Home", so the name alone does not place them
        /// in the mail box. Only their enum values (122, 123) do.
        /// </summary>
        public const string HOME_MAIL_BOX_BULK_DELETE = "BulkDeleteBtn";        // ホーム_メールボックス_一括削除ボタン
        public const string HOME_MAIL_BOX_BULK_RECEIPT = "BulkReceiptBtn";      // ホーム_メールボックス_一括受取ボタン
		
        /// <summary>
        /// All five time-attack names start with "TimeAttack". Four of them continue with "Top" and
        /// the jump button does not, so a prefix test on "TimeAttackTop" finds only four of the
        /// five.
        /// </summary>
        public const string HOME_TIME_ATTACK_TOP_SWITCH_BTN = "TimeAttackTopSwitchBtn";        // ホーム_タイムアタックトップ_切り替えボタン
        public const string HOME_TIME_ATTACK_TOP_REWARD_BTN = "TimeAttackTopRewardBtn";        // ホーム_タイムアタックトップ_報酬ボタン
        public const string HOME_TIME_ATTACK_TOP_ENTRY_BTN = "TimeAttackTopEntryBtn";          // ホーム_タイムアタックトップ_参加ボタン
        public const string HOME_TIME_ATTACK_TOP_RANKING_BTN = "TimeAttackTopRankingBtn";      // ホーム_タイムアタックトップ_ランキングボタン
        public const string HOME_TIME_ATTACK_RANKING_JUMP_BTN = "TimeAttackRankingJumpBtn";    // ホーム_タイムアタックトップ_ランキングジャンプボタン

        /// <summary>
        /// The mission action names contain no "Mission": they are "SwitchReceiveKindBtn",
        /// "ChallengeBtn" and "ReceiveRewardBtn".
        /// </summary>
        public const string HOME_MISSION_SWITCH_RECEIVE_KIND = "SwitchReceiveKindBtn";        // 受取種別切替
        public const string HOME_MISSION_CHALLENGE = "ChallengeBtn";                           // 挑戦するボタン
        public const string HOME_MISSION_RECEIVE_REWARD = "ReceiveRewardBtn";                  // 報酬受取

        public const string HOME_RANK_BADGE = "RankBadgeBtn";                   // ホーム_ランクバッジボタン

        /// <summary>
        /// The two-digit prefix equals the enum value minus 199: "01_TeamEdit" is 200 and
        /// "07_Beastiary" is 206. An ordinal sort of these seven names keeps the same order.
        /// </summary>
        public const string MONSTER_TEAM_EDIT = "01_TeamEdit";                  // モンスター_チーム編成ボタン
        public const string MONSTER_FUSION = "02_Fusion";                       // モンスター_融合ボタン
        public const string MONSTER_EVOLUTION = "03_Evolution";                 // モンスター_進化ボタン
        public const string MONSTER_SALE = "04_Sale";                           // モンスター_売却ボタン
        public const string MONSTER_BOX = "05_Box";                             // モンスター_モンスターボックスボタン
        public const string MONSTER_EVOLUTION_GOODS = "06_EvolutionGoods";      // モンスター_進化アイテムボタン
        public const string MONSTER_BEASTIARY = "07_Beastiary";                 // モンスター_モンスター図鑑ボタン
        /// <summary>
        /// From here the monster names drop the numeric prefix and end in "Btn". The exception is
        /// TEAM_EDIT_NAME_CHANGE, whose name "TeamEditNameChange" has no suffix.
        /// </summary>
        public const string MONSTER_FUSION_MATERIAL = "MaterialBtn";            // モンスター_融合の元にするキャラボタン
        public const string MONSTER_LOCK = "LockBtn";                           // モンスター_売却不可の鍵ボタン
        public const string MONSTER_CHANGE_ANIMATION = "ChangeAnimationBtn";    // モンスター_アニメーション変更
        /// <summary>
        /// There is no BUTTON member and no dictionary entry for this name. It can be reached only
        /// through this constant and is never returned by a lookup on ButtonNameDictionary.
        /// </summary>
        public const string MONSTER_EVOLUION_MATERIAL = "EvolutionMaterialBtn"; // モンスター_進化の元にするキャラボタン
        public const string MONSTER_TEAM_EDIT_NAME_CHANGE = "TeamEditNameChange";// モンスター_チーム編成_チーム名変更

        public const string RACE_SINGLE_PLAY = "SinglePlayBtn";                               // レース_１人プレイボタン
        public const string RACE_GLOBAL_MULTI_PLAY = "GlobalMultiPlayBtn";                    // レース_多人数プレイ_グローバルモードボタン
        public const string RACE_FRIEND_MULTI_PLAY = "FriendMultiPlayBtn";                    // レース_多人数プレイ_フレンドモードボタン
        /// <summary>
        /// "HoldingBtn" and "ParticipateBtn" contain no "Race" or "Friend"; only their enum values
        /// (303, 304) tie them to friend mode.
        /// </summary>
        public const string RACE_HOLDING_TOURNAMENT = "HoldingBtn";                           // レース_多人数プレイ_フレンドモード_主催ボタン
        public const string RACE_PARTICIPATE_TOURNAMENT = "ParticipateBtn";                   // レース_多人数プレイ_フレンドモード_参加ボタン
        public const string RACE_PARTY_PLAY = "PartyPlayBtn";                                 // レース_多人数プレイ_パーティプレイボタン

        /// <summary>
        /// The digit names spell the number as a word, from "OneBtn" to "NineBtn". ZERO is declared
        /// last here even though its value, 310, is the lowest in the code-input run.
        /// </summary>
        public const string RACE_INPUT_CODE_ONE = "OneBtn";                                   // レース_コード入力ボタン_１
        public const string RACE_INPUT_CODE_TWO = "TwoBtn";                                   // レース_コード入力ボタン_２
        public const string RACE_INPUT_CODE_THREE = "ThreeBtn";                               // レース_コード入力ボタン_３
        public const string RACE_INPUT_CODE_FOUR = "FourBtn";                                 // レース_コード入力ボタン_４
        public const string RACE_INPUT_CODE_FIVE = "FiveBtn";                                 // レース_コード入力ボタン_５
        public const string RACE_INPUT_CODE_SIX = "SixBtn";                                   // レース_コード入力ボタン_６
        public const string RACE_INPUT_CODE_SEVEN = "SevenBtn";                               // レース_コード入力ボタン_７
        public const string RACE_INPUT_CODE_EIGHT = "EightBtn";                               // レース_コード入力ボタン_８
        public const string RACE_INPUT_CODE_NINE = "NineBtn";                                 // レース_コード入力ボタン_９
        public const string RACE_INPUT_CODE_ZERO = "ZeroBtn";                                 // レース_コード入力ボタン_０
        public const string RACE_INPUT_CODE_CLEAR = "ClearBtn";                               // レース_コード入力ボタン_クリア

        /// <summary>
        /// Both stage names start with "StageSelect", so only a whole-string comparison separates
        /// the main button from the sub button.
        /// </summary>
        public const string RACE_STAGE_SELECT = "StageSelectBtn";                             // レース_ステージ選択
        public const string RACE_STAGE_SELECT_SUB = "StageSelectSubBtn";                     // レース_ステージ選択_サブ
        public const string RACE_HELPER_SELECT = "HelperSelectBtn";                           // レース_ヘルパー選択        
        public const string RACE_SWITCH_QUEST_KIND = "SwitchQuestKindBtn";                    // レース_クエスト種類切替
        public const string RACE_SHARE_FRIEND_MATCH_IN_LINE = "ShareFriendMatchInLineBtn";    // レース_多人数プレイ_フレンドモード_主催ボタン_拡散メッセージ
        public const string RACE_ENTRY_REJECT_OK = "RaceEntryRejectOkBtn";                    // レース_多人数プレイ_フレンドモード_参加拒否_OKボタン
        /// <summary>
        /// "NoHelperSelectBtn" ends with "HelperSelectBtn", so a suffix or contains test on
        /// "HelperSelectBtn" matches both RACE_HELPER_SELECT and RACE_NO_HELPER_SELECT.
        /// </summary>
        public const string RACE_NO_HELPER_SELECT = "NoHelperSelectBtn";                      // レース_ヘルパー無しでプレイ
        public const string RACE_HISTORY_APPLY="RaceHistoryApplyBtn";                         //データ修復ボタン
        public const string RACE_PARTY_FIND_OTHER_TOURNAMENT = "PartyFindOtherTournamentBtn"; //他の開催にチャレンジボタン
        public const string RACE_HOLD_PARTY_MATCH_CODE = "RaceHoldPartyMatchCodeBtn";         // レース_パーティーを結成_対象をマッチコードで指定
        public const string RACE_HOLD_PARTY_ANYBODY = "RaceHoldPartyAnybodyBtn";              // レース_パーティーを結成_対象を誰でもで指定
        
        /// <summary>
        /// Shop names contain no "Shop", so only the enum block 400 to 413 ties them to the shop.
        /// </summary>
        public const string SHOP_BUY_BILLING_ITEM = "BuyBillingItemBtn";                      // ショップ_課金アイテム購入
        public const string SHOP_STAMINA_RECOVER = "StaminaRecoverBtn";                       // ショップ_スタミナ回復
        public const string SHOP_EXTENSION_MONSTER_BOX = "ExtensionMonsterBoxBtn";            // ショップ_モンスターボックス拡張
        public const string SHOP_EXCHANGE_GOLD = "ExchangeGoldBtn";                           // ショップ_アイテムをお金に売却
        public const string SHOP_EXCHANGE_MEDAL = "ExchangeMedalBtn";                         // ショップ_メダルを景品に交換
        public const string SHOP_HIGH_AGE = "HighAgeBtn";                                     // ショップ_年齢選択_上位
        public const string SHOP_MIDDLE_AGE = "MiddleAgeBtn";                                 // ショップ_年齢選択_中位
        public const string SHOP_LOW_AGE = "LowAgeBtn";                                       // ショップ_年齢選択_下位
        public const string SHOP_BUY = "BuyBtn";                                              // ショップ_購入
        public const string SHOP_REGULATION = "RegulationBtn";                                // ショップ_景品表示法
        /// <summary>
        /// "ExchangeGoldItemBtn", "ExchangeMedalItemBtn", "ExchangeItemItemBtn" and
        /// "ExchangeItemBtn" all end in "ItemBtn" and differ only in the middle word.
        /// </summary>
        public const string SHOP_EXCHANGE_GOLD_ITEM = "ExchangeGoldItemBtn";                  // ショップ_アイテムをお金に売却_アイテム選択
        public const string SHOP_EXCHANGE_MEDAL_ITEM = "ExchangeMedalItemBtn";                // ショップ_メダルを景品に交換_アイテム選択
        public const string SHOP_EXCHANGE_ITEM_ITEM = "ExchangeItemItemBtn";      // ショップ_メダルを景品に交換_景品選択
        public const string SHOP_EXCHANGE_ITEM      = "ExchangeItemBtn";               // ショップ_メダルを景品に交換

        /// <summary>
        /// Each gacha name puts a kind (Event, Premium, Normal) and a count word (Single, Multi)
        /// before "GachaBtn"; for example, "EventSingleGachaBtn" is 500 and "EventMultiGachaBtn" is
        /// 501.
        /// </summary>
        public const string GACHA_EVENT_SINGLE = "EventSingleGachaBtn";                       // ガチャ_イベントガチャの１回ボタン
        public const string GACHA_EVENT_MULTI = "EventMultiGachaBtn";                         // ガチャ_イベントガチャの１１回ボタン
        public const string GACHA_PREMIUM_SINGLE = "PremiumSingleGachaBtn";                   // ガチャ_ドリームガチャの１回ボタン
        public const string GACHA_PREMIUM_MULTI = "PremiumMultiGachaBtn";                     // ガチャ_ドリームガチャの１１回ボタン
        /// <summary>
        /// Like MONSTER_EVOLUION_MATERIAL, this name has no BUTTON member and no dictionary entry,
        /// so it can be reached only by naming the constant directly.
        /// </summary>
        public const string GACHA_NORMAL_FREE = "NormalFreeGachaBtn";                         // ガチャ_ノーマルガチャの無料ボタン
        public const string GACHA_NORMAL_SINGLE = "NormalSingleGachaBtn";                     // ガチャ_ノーマルガチャの１回ボタン
        public const string GACHA_NORMAL_MULTI = "NormalMultiGachaBtn";                       // ガチャ_ノーマルガチャの１１回ボタン
        public const string GACHA_RUN = "RunGachaBtn";                                        // ガチャ_ガチャを回す
        public const string GACHA_GO_SHOP = "GoShopBtn";                                      // ガチャ_ショップへ

        /// <summary>
        /// Friend names start with "Friend". FAVORITE, DELETE and APPROVE_DENY_ALL have no "Btn"
        /// suffix.
        /// </summary>
        public const string FRIEND_LIST = "FriendListBtn";                                    // フレンドリストボタン
        public const string FRIEND_INFO = "FriendInfoBtn";                                    // フレンド_友達を見るボタン
        public const string FRIEND_SEARCH = "FriendSearchBtn";                                // フレンド_友達を探すボタン
        public const string FRIEND_REQUEST_LIST = "FriendRequestListBtn";                     // フレンド_友達申請一覧ボタン
        public const string FRIEND_REQUEST_LIST_APPROVE_DENY_ALL = "FriendRequestListApproveDenyAll"; // 一括承認/一括拒否ボタン
        /// <summary>
        /// "FriendInviewBtn" does not start with "FriendInvite", so a prefix test on "FriendInvite"
        /// finds only the five channel buttons: LINE, FACEBOOK, TWITTER, SMS and EMAIL.
        /// </summary>
        public const string FRIEND_INVITE = "FriendInviewBtn";                                // フレンド_友達を招待するボタン
        public const string FRIEND_INVITE_LINE = "FriendInviteLineBtn";                       // フレンド_友達を招待する_LINEボタン
        public const string FRIEND_INVITE_FACEBOOK = "FriendInviteFaceBookBtn";               // フレンド_友達を招待する_FACEBOOKボタン
        public const string FRIEND_INVITE_TWITTER = "FriendInviteTwitterBtn";                 // フレンド_友達を招待する_TWITTERボタン
        public const string FRIEND_INVITE_SMS = "FriendInviteSMSBtn";                         // フレンド_友達を招待する_SMSボタン
        public const string FRIEND_INVITE_EMAIL = "FriendInviteEMailBtn";                     // フレンド_友達を招待する_EMAILボタン
        public const string FRIEND_FAVORITE = "FriendFavorite";                               //フレンドお気に入り
        public const string FRIEND_DELETE = "FriendDelete";                                   //フレンド解消
        public const string FRIEND_MONSTER_DETAIL = "FriendMonsterDetailBtn";//フレンド_モンスター詳細

        /// <summary>
        /// Every other-menu name starts with "Other". "OtherUserID" writes "ID" in capitals, unlike
        /// "MuIdBtn" and "MonsterIdBtn".
        /// </summary>
        public const string OTHER_USERINFO_USERID = "OtherUserID";                            // その他_ユーザID
        public const string OTHER_USERINFO_BUYHISTORY = "OtherBuyHistory";                    // その他_課金履歴
        public const string OTHER_USERINFO_CHANGEUSERNAME = "OtherChangeUserName";            // その他_プレイヤー名変更
		
        public const string OTHER_USERINFO = "OtherUserInfo";                                 // その他_ユーザ情報
        public const string OTHER_USERINFO_RECORD = "OtherRecord";                            // その他_記録
		/// <summary>
		/// The three name-change results share the prefix "OtherChangeUserNameResult", which itself
		/// starts with "OtherChangeUserName". A prefix test on the parent name therefore matches
		/// the parent and all three results.
		/// </summary>
		public const string OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD = "OtherChangeUserNameResultNGWorld";     //プレイヤー名変更　禁止ワード
        public const string OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED = "OtherChangeUserNameResultNotEntered";     //プレイヤー名変更　未入力
        public const string OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR = "OtherChangeUserNameResultError";               //プレイヤー名変更　エラー
        public const string OTHER_OPTION = "OtherOption";                                     // その他_オプション
        public const string OTHER_OPTION_SOUND = "OtherSound";                                // その他_オプション_サウンド
        public const string OTHER_OPTION_EFFECTSKIP = "OtherEffectSkip";                      // その他_オプション_エフェクトスキップ
        public const string OTHER_OPTION_AUTOLOCK = "OtherAutoLock";                          // その他_オプション_自動でロックする設定
        /// <summary>
        /// The invite-code and serial-code names follow one pattern: the parent name followed by
        /// "ResultError" or "ResultSuccess".
        /// </summary>
        public const string OTHER_INVITECODE = "OtherInviteCode";                             // その他_招待コード入力
        public const string OTHER_INVITECODE_RESULT_ERROR = "OtherInviteCodeResultError";     // その他_招待コード入力リザルトエラー
        public const string OTHER_INVITECODE_RESULT_SUCCESS = "OtherInviteCodeResultSuccess"; // その他_招待コード入力リザルト成功
        public const string OTHER_SERIALCODE = "OtherSerialCode";                             // その他_シリアルコード入力
        public const string OTHER_SERIALCODE_RESULT_ERROR = "OtherSerialCodeResultError";     // その他_シリアルコード入力リザルトエラー
        public const string OTHER_SERIALCODE_RESULT_SUCCESS = "OtherSerialCodeResultSuccess"; // その他_シリアルコード入力リザルト成功
        public const string OTHER_SUPPORT = "OtherSupport";                                   // その他_よくある質問
        public const string OTHER_REVIEW = "OtherReview";                                     // その他_レビューをしてみよう!
        /// <summary>
        /// CAPTURE_SITE is declared here, between REVIEW and OFFICIALSITE, even though its value,
        /// 733, is the highest in the other block.
        /// </summary>
        public const string OTHER_CAPTURE_SITE = "OtherCaptureSite";                          // その他_プレゼントコードの確認サイト
        public const string OTHER_OFFICIALSITE = "OtherOfficialSite";                         // その他_公式サイトへ
        public const string OTHER_OFFICIALTWITTER = "OtherOfficialTwitter";                   // その他_公式twitterへ
        public const string OTHER_GOTITLE = "OtherGoTitle";                                   // その他_タイトルへ
        public const string OTHER_DATA_MIGRATION = "OtherDataMigration";                      // その他_データ引き継ぎ
        public const string OTHER_DATA_MIGRATION_RESULT_ERROR = "OtherDataMigrationREsultError"; // その他_データ引き継ぎ_リザルト_エラー
        public const string OTHER_DATA_MIGRATION_SHOW_CODE = "OtherDataMigrationShowCode";    // その他_データ引き継ぎ_リザルト_引き継ぎコード表示
        /// <summary>
        /// OTHER_OTHER maps to "OtherOther", while the six OTHER_OTHER_ members drop the second
        /// "Other". A prefix test on "OtherOther" therefore finds only this one.
        /// </summary>
        public const string OTHER_OTHER = "OtherOther";                                       // その他_その他
        public const string OTHER_OTHER_USERPOLICY = "OtherUserPolicy";                       // その他_その他_利用規約
        /// <summary>
        /// LAW1 and LAW2 map to names that differ only in their final digit.
        /// </summary>
        public const string OTHER_OTHER_LAW1 = "OtherLaw1";                                   // その他_その他_特定商取引法
        public const string OTHER_OTHER_LAW2 = "OtherLaw2";                                   // その他_その他_資金決済法
        public const string OTHER_OTHER_PRIVACYPOLICY = "OtherPrivacyPolicy";                 // その他_その他_プライバシーポリシー
        public const string OTHER_OTHER_CREDITTITLE = "OtherCreditTitle";                     // その他_その他_クレジット情報
        public const string OTHER_OTHER_COPYRIGHT = "OtherCopyright";                         // その他_その他_権利表記

        // ダイアログ　(ユニティ側から再生可能)
        public const string DIALOG_LEFT = "LeftBtn";                                          // ダイアログ_左のボタン
        /// <summary>
        /// With BACK_KEY below, the names are complete: every BUTTON member except INVALID has a
        /// const string here and a pair in ButtonNameDictionary.
        /// </summary>
        public const string DIALOG_RIGHT = "RightBtn";                                        // ダイアログ_右のボタン

        // Android端末のボタン系
        public const string BACK_KEY = "BackKeyBtn";                                          // 戻るキー
    }
}
