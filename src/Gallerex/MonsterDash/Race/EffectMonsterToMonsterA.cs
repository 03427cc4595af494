/*
 * Plays an attack effect from one player's monster to another's in stages. SetMove hides the hit
 * and travel parts and hooks the end of the first LWF; when that ends, the travel effect is
 * launched from the attacker's monster centre to the target's. While it travels, Update keeps
 * aiming it at the target's monster. OnMoveEnd then either shows the hit LWF on the target or
 * destroys the whole effect, depending on endPlay.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// モンスター同士で攻撃するエフェクト
    /// </summary>
    public class EffectMonsterToMonsterA : EffectBase
    {
        //  スキル使ったプレイヤー
        [SerializeField]
        private LwfLoadSetting monster1Lwf;

        //  スキルを受け取ったプレイヤー
        [SerializeField]
        private LwfLoadSetting monster2Lwf;

        [SerializeField]
        private EffectMove moveEffect;

        private bool isMove = false;
        private Player toPlayer;

        private bool endPlay = false;

        [SerializeField]
        private string moveSeName = string.Empty;

        [SerializeField]
        private string iconSeName = string.Empty;

        private float seVolume = 1.0f;

        protected override void Awake()
        {
            // Besides the base class's start sound, this preloads the move and icon sounds when
            // their names are set.
            base.Awake();
            if (this.moveSeName.Length > 0)
            {
                Singleton<SoundManager>.Instance.LoadSeData(this.moveSeName, false, this.moveSeName);
            }
            if (this.iconSeName.Length > 0)
            {
                Singleton<SoundManager>.Instance.LoadSeData(this.iconSeName, false, this.iconSeName);
            }
        }
        
        #region Unity Events.
        private void Update()
        {
            // Retargets the travel effect every frame because the target monster keeps moving.
            if (this.isMove)
            {
                var effectPos = this.toPlayer.Runner.MonsterObject.transform.position;
                this.moveEffect.SetTo(effectPos);
            }
            // The hit LWF follows the target once OnMoveEnd has shown it.
            if (this.monster2Lwf.gameObject.activeSelf)
            {
                this.monster2Lwf.transform.position = this.toPlayer.Runner.MonsterObject.transform.position;
            }
        }
        #endregion

        /// <summary>
        /// エフェクト情報をセットする
        /// </summary>
        /// <param name="fromPlayer"></param>
        /// <param name="toPlayer"></param>
        public void SetMove(Player fromPlayer, Player toPlayer, bool endPlay, float seVolume = 1.0f)
        {
            this.toPlayer = toPlayer;

            this.seVolume = seVolume;

            this.monster2Lwf.gameObject.SetActive(false);
            this.moveEffect.gameObject.SetActive(false);

            // The travel stage starts only when the first LWF's end callback fires, not in
            // SetMove.
            var script = this.monster1Lwf.transform.gameObject.GetComponent<LwfAnimFunction>();
            script.EndFunc = () =>
            {
                var monster = toPlayer.Runner;

                // Start and end points are the monster positions plus their centre offsets.
                var fromPos = fromPlayer.Runner.MonsterObject.transform.position + fromPlayer.Runner.GetCenterPos();
                var toPos = toPlayer.Runner.MonsterObject.transform.position + toPlayer.Runner.GetCenterPos();

                this.moveEffect.gameObject.SetActive(true);
                this.moveEffect.SetMove(fromPos, toPos);

                this.isMove = true;

				if( this.moveSeName.Length > 0 )
				{
					Singleton<SoundManager>.Instance.PlaySe( this.moveSeName, false, this.seVolume );
				}
            };

            this.endPlay = endPlay;
        }

        /// <summary>
        /// 移動完了
        /// </summary>
        public void OnMoveEnd()
        {
            this.isMove = false;
            // With endPlay, the travel object is removed and the hit LWF and icon sound play;
            // without it, the whole effect object is destroyed.
            if (this.endPlay)
            {
                // エフェクト無効
                Destroy(this.moveEffect.gameObject);

                this.monster2Lwf.gameObject.SetActive(true);
                this.monster2Lwf.transform.position = this.toPlayer.Runner.MonsterObject.transform.position;
        
                if (this.iconSeName.Length > 0 )
                {
                    Singleton<SoundManager>.Instance.PlaySe(iconSeName, false, this.seVolume);
                }
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }
}
