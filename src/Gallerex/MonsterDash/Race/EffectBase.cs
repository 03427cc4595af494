using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクトの基本となるクラス
    /// </summary>
    public class EffectBase : MonoBehaviour
	{
        [SerializeField]
		private string startSeName = string.Empty;

        protected virtual void Awake()
        {
			// An empty name skips loading, so effects with no start sound need no sound data.
			if( 0 < this.startSeName.Length )
			{
				Singleton<SoundManager>.Instance.LoadSeData (this.startSeName, false, this.startSeName);
			}
        }
		
		// Use this for initialization
		private void Start ()
		{
		
		}
		
		// Update is called once per frame
		private void Update ()
		{
		    
		}

		/// <summary>
		/// SEを再生する
		/// </summary>
        public void StartSe(float volume = 1.0f)
		{
			// Same empty-name check as Awake, so playing never asks for a sound that was not
			// loaded.
			if( 0 < this.startSeName.Length ) 
			{
				Singleton<SoundManager>.Instance.PlaySe ( this.startSeName, false, volume );
			}
		}

        /// <summary>
        /// アップデート時に呼ぶ処理
        /// </summary>
        public virtual void ProcUpdate()
        {

        }

		/// <summary>
		/// 終了処理
		/// </summary>
		public virtual void Finish()
		{
			// Subclasses that override Finish do not reach this Destroy unless they call
			// base.Finish.
			Destroy(gameObject);
		}
	}
}
