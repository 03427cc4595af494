using UnityEngine;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog.Data
{
	/// <summary>
	/// 走るウサギのスプライトアニメーション
	/// </summary>
	public class Rabbit : MonoBehaviour
	{
		#region field

		const int ANIMATION_APRITE_NUM = 16;

		[SerializeField]
		UISprite rabbitSprite;

		int count = 0;
		
		#endregion

		#region property
		#endregion

		#region method
		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
			count = 0;
		}
		
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
			if (count >= ANIMATION_APRITE_NUM)
			{
				count = 0;
			}
			// Cycles through frames "loading00-run2_0" to "loading00-run2_15", one per rendered
			// frame, so the run speed follows the frame rate.
			rabbitSprite.spriteName = string.Format("loading00-run2_{0}", count);
			count++;
		}
		#endregion
	}
}
