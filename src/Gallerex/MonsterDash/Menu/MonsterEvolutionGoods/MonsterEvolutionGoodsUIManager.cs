/*
 * Controls the evolution goods (orb) screen. Awake writes the player's held count for each orb
 * type into a label array indexed by goods ID, then marks initialization complete. Update checks
 * for the Android back key each frame and, once both the move-in flag and the init flag are set,
 * sends the move-in event to the main FSM and advances this manager's FSM. OnInitialize and
 * OnShowList are FSM state actions that record the current scene and then allow taps. The back
 * button picks the evolution top or the monster top as its target, based on the previous scene.
 */
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Menu.MonsterEvolutionGoods
{
    /// <summary>
    /// 進化素材画面の挙動を制御するUIマネージャー.
    /// </summary>
    public class MonsterEvolutionGoodsUIManager : BaseUIManager
    {
        /// <summary>
        /// 保持所持オーブ数表示テキスト.
        /// </summary>
        [SerializeField]
        private UILabel[] orbCountLabelList;

        public MonsterEvolutionGoodsUIManager()
        {
        }

        /// <summary> Awake </summary>
        private void Awake()
        {
            // Awake runs before the first Update, so the labels are filled and
            // isInitializeComplete is set before Update checks it.
            CreateButtonInfo();
        }

        /// <summary> Start </summary>
        private void Start()
        {
        }

        /// <summary> 毎フレームのチェック処理 </summary>
        private void Update()
        {
            // Android 戻るキータップ検出
            CheckAndroidKeyTap();

            // 画面UI MoveIn開始
            if (this.isMoveInEnabled && this.isInitializeComplete)
            {
                // フラグをOFF
                this.isMoveInEnabled = false;

                // The move-in flag is cleared just before this, so the event fires once even
                // though Update runs every frame.
                this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");

                // 次の状態に遷移を許可する
                SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary> [Fsm State Action] 初期化 </summary>
        private void OnInitialize()
        {
            MenuUIInfo info = MenuUIInfo.getInstance();

            // 現在のシーン情報を設定する
            info.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_GOODS;
        }

        /// <summary> [Fsm State Action] リストを表示（各ボタンのタップ処理を可能にする） </summary>
        private void OnShowList()
        {
            MenuUIInfo info = MenuUIInfo.getInstance();

            // タップを許可する
            info.IsButtonTapEnabled = true;
            // Taps and the date change check are turned on together only after the list state is
            // reached.
            info.IsDateChangeCheckEnabled = true;
        }

        /// <summary> ボタンタップ時の処理 </summary>
        /// <param name="btnName"> ボタン名 </param>
        public override void OnTapProc(ButtonName btnName)
        {
            string targetName = btnName.getButtonName();
            MenuUIInfo info = MenuUIInfo.getInstance();
            Debug.Log("MonsterEvolutionMaterial.OnTapProc() : btnName [" + targetName + "], menuUIInfo.IsButtonTapEnabled [" + info.IsButtonTapEnabled + "]");

            // Taps are ignored while disabled. The back case disables them before switching
            // scenes, so repeated taps during the transition are dropped.
            if (info.IsButtonTapEnabled == false)
            {
                return;
            }

            switch (targetName)
            {
                case "BackSceneBtn":
                    //タップを不可にする
                    info.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);

                    // Any previous scene other than the evolution top sends the player to the
                    // monster top.
                    if (info.BeforeScene == SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_TOP)
                    {
                        SetMainRootFsmString("NextSceneName", "MonsterEvolutionTop");
                    }
                    else
                    {
                        SetMainRootFsmString("NextSceneName", "MonsterTop");
                    }

                    this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                default:
                    break;
            }
        }

        /// <summary> ボタン情報作成 </summary>
        private void CreateButtonInfo()
        {
            //オーブの保持所持オーブ数表示を初期化する
            foreach (var label in orbCountLabelList)
            {
                // Starts every label at "0", so orb types the player holds none of still show
                // zero.
                label.text = "0";
            }

            // Each evolutionGoodsId below is used directly as an array index. For example, id 2
            // writes orbCountLabelList[2], so every id must lie between 0 and the label count
            // minus one, or the assignment throws.
            List<PlayerEvolutionGoodsPacket> playerEvolutionGoodsPacketList = PlayerObject.getInstance().Player.evolutionGoodsPacketList;
            //デバッグ
            Debug.Log("playerEvolutionGoodsPacketList.Count [" + playerEvolutionGoodsPacketList.Count + "]");

            //保持アイテム[オーブ]の種類分ループ
            foreach (var playerEvoGoodsPkt in playerEvolutionGoodsPacketList)
            {
                //オーブの種類取得
                int evolutionGoodsId = playerEvoGoodsPkt.evolutionGoodsId;
                //表示
                orbCountLabelList[evolutionGoodsId].text =
                    string.Format("{0}", playerEvoGoodsPkt.numEvolutionGoods);
            }

            //初期化完了
            this.isInitializeComplete = true;
        }
    }
}
