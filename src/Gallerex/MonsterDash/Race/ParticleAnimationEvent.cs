/*
 * Stops every ParticleSystem on this object and its children, including inactive ones because of
 * the true argument.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクトのパーティクルを操作する
    /// </summary>
    public class ParticleAnimationEvent : MonoBehaviour
    {
        /// <summary>
        /// 子を含む全てのパーティクルを止める
        /// </summary>
        public void ParticleAllStop()
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Stop();
            }
        }
    }
}
