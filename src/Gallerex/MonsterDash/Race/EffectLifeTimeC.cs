/*
 * コメント表示を薄ML
*/
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    public class EffectLifeTimeC : EffectBase
    {
        // エフェクトのメイン向けを挿入しておく。
        [SerializeField]
        private LwfLoadSetting mainLwf;

        [SerializeField]
        private GameObject countTimeObject;

        [SerializeField]
        private UILabel countTimeParam;

	    private readonly float TIME_COUNT_SIZE_TIME = 0.15f;
	    private readonly float TIME_COUNT_SCALE = 0.2f;

	    private float lifeTime = 8f;

        public void SetLifeTime(float time, UIFont font)
	    {
		    this.lifeTime = time;
            this.countTimeParam.bitmapFont = font;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public override void Finish()
        {
            mainLwf.FinishLwfSkip();
        }


        #region Unity event.
        private void Update()
		{
			// The countdown runs only while the count display is active, and it hides the display
			// when time reaches zero.
			if (this.countTimeObject.activeSelf)
			{
				this.lifeTime -= Time.deltaTime;

				// The fractional part drives a pulse: within 0.15 s on either side of a whole
				// second, the scale rises toward 1.2; e.g. 3.05 gives 1 + 0.2 * (1 - 0.05/0.15),
				// about 1.13.
				float lifeTimeTime = lifeTime - ((int)lifeTime);
				float scale = 1.0f;
				
				if (lifeTime <= 0)
				{
					this.countTimeObject.SetActive(false);
				}
				else
				{
					if (lifeTimeTime < this.TIME_COUNT_SIZE_TIME)
					{
						scale += this.TIME_COUNT_SCALE * (1 - (lifeTimeTime / this.TIME_COUNT_SIZE_TIME));
					}
					else if (1f - this.TIME_COUNT_SIZE_TIME < lifeTimeTime)
					{
						scale += this.TIME_COUNT_SCALE * (1 - ((1f - lifeTimeTime) / this.TIME_COUNT_SIZE_TIME));
					}
					Vector3 scaleV = new Vector3(scale, scale, 1f);
					countTimeObject.transform.localScale = scaleV;
					// Shows the whole seconds plus one, so 2.95 shows 3 and 3.05 shows 4.
					countTimeParam.text = (((int)lifeTime) + 1).ToString();
				}
			}
		}
		#endregion
    }
}
