using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Default.Data;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;

namespace Gallerex.MonsterDash.Menu.Monster{
    ///
    /// モンスター入退チーム編集：編集確認ダイアログ
    ///
    public class MonsterTeamEditChangeConfirm : MonoBehaviour
    {
        /// <summary> リーダーモンスターオブジェクト </summary>
        public GameObject leaderObj;

        /// <summary> サブリーダーモンスターオブジェクト </summary>
        public GameObject subObj;

        /// <summary> リーダー編集前チーム情報 </summary>
        public MonsterTeamEditInfo leaderBefore;

        /// <summary> リーダー編集後チーム情報 </summary>
        public MonsterTeamEditInfo leaderAfter;

        /// <summary> サブリーダー編集前チーム情報 </summary>
        public MonsterTeamEditInfo subBefore;

        /// <summary> サブリーダー編集後チーム情報 </summary>
        public MonsterTeamEditInfo subAfter;

        /// <summary> OKボタンラベル </summary>
        [SerializeField]
        private UILabel okBtnLabel;

        /// <summary> OKボタンラベル プロパティ </summary>
        public UILabel OkBtnLabel
        {
            // Read-only access: the label is wired in the inspector, and callers may change its
            // text but cannot replace the label itself.
            get { return this.okBtnLabel; }
        }
    }

}
