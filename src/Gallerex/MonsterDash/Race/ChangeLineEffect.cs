/*
 * Plays a lane-change particle effect. Play activates the object, starts the flying particle and
 * tweens between two points. OnTweenEndEvent then fires the hit particle at the tween's target and
 * stops the flight, and Stop hides everything and clears the flags. PlayLoop shows the flying
 * particle without starting the tween. IsPlaying stays true from Play or PlayLoop until Stop, even
 * after the hit has played.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レーン切り替え.
    /// </summary>
    public class ChangeLineEffect : MonoBehaviour
    {
        /// <summary>
        /// 飛ばすパーティクル.
        /// </summary>
        [SerializeField]
        private ParticleSystem particleFly;
        /// <summary>
        /// 衝突時に出すパーティクル.
        /// </summary>
        [SerializeField]
        private ParticleSystem particleHit;
        /// <summary>
        /// パーティクルを飛ばすtween.
        /// </summary>
        [SerializeField]
        private TweenPosition tweenPosition;
        /// <summary>
        /// 衝突エフェクトが出ているかどうか
        /// </summary>
        bool isPlaying = false;
        /// <summary>
        /// 衝突パーティクルを再生したかどうか
        /// </summary>
        bool isPlayHit = false;
        /// <summary>
        /// 衝突エフェクトが出ているかどうかのフラグを取得します.
        /// </summary>
        public bool IsPlaying
        {
            get { return isPlaying; }
        }
        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            // Start runs once, before the first Update after the component first becomes active,
            // so this deactivation undoes a Play issued before that point.
            gameObject.SetActive(false);
            isPlaying = false;
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// Sets the position.
        /// </summary>
        /// <param name="pos">Position.</param>
        public void SetPosition(Vector3 pos)
        {
            particleFly.transform.localPosition = pos;
        }

        /// <summary>
        /// レーン変更エフェクト再生開始
        /// </summary>
        public void Play(Vector3 from, Vector3 to)
        {
            // The flying particle starts only on activation; a Play on an effect that is already
            // visible just retargets and restarts the tween.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                particleFly.Play();
            }
            tweenPosition.from = from;
            tweenPosition.to = to;
            tweenPosition.ResetToBeginning();
            tweenPosition.enabled = true;
            isPlaying = true;
        }

        /// <summary>
        /// ループ再生
        /// </summary>
        public void PlayLoop()
        {
            // Does nothing while the object is active, and leaves the tween disabled and its
            // endpoints unchanged.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                particleFly.Play();
                isPlaying = true;
                
            }
        }

        /// <summary>
        /// レーンチェンジエフェクト再生終了
        /// </summary>
        public void Stop()
        {
            tweenPosition.enabled = false;
            particleFly.Stop();
            particleHit.Stop();
            gameObject.SetActive(false);

            isPlaying = false;
            isPlayHit = false;
        }

        /// <summary>
        /// TweenPositionの終了時に呼ばれます.
        /// </summary>
        public void OnTweenEndEvent()
        {
            isPlayHit = true;
            // The hit particle is placed at the tween's end point, and the object itself stays
            // active until Stop.
            particleHit.transform.localPosition = tweenPosition.to;
            particleHit.Play();

            tweenPosition.enabled = false;
            particleFly.Stop();
        }
    }
}
