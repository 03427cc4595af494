/*
 * Starts a box effect. It rewinds a transform tween and plays it forward, starts a particle
 * system, and activates the object.
 */
namespace Gallerex.MonsterDash.Race {
	using UnityEngine;

	//クリア時のBOXエフェクト
	public class ChangeBoxEffect : MonoBehaviour {

		[SerializeField]
		private UISprite			rateSprite			= null;			//倍率Sprite
		[SerializeField]
		private UISprite			bonusBoxSprite		= null;			//ボーナスBOXSprite
		[SerializeField]
		private ParticleSystem		particle			= null;			//BOXエフェクト
		[SerializeField]
		private TweenTransform		tweenTransform		= null;			//ポジション演出移動
		[SerializeField]
		private Transform			fromTransform		= null;

		
		void Awake()
		{

		}

		void Start()
		{
			
		}

		void Update()
		{
			
		}

		//再生開始
		public void Play(){
			// Reuses the last transform passed in, or the one set in the inspector if none was
			// passed.
			Play(fromTransform);
		}
		public void Play(Transform from){
			tweenTransform.ResetToBeginning();
			fromTransform = from;

			tweenTransform.PlayForward();
			this.particle.Play();
			this.gameObject.SetActive(true);
		}
	}

}
