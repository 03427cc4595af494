/*
 * Carries the randomly rolled speed-up rate; the parameterless constructor leaves it at 0.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race {
	/// <summary>
	/// スキルが持つパラメータのサブセット
	/// サーバからランダムに引っ張ってくるパラメータのみ
	/// </summary>
	public class RandomSkillParameter
	{
		public float speedUpRate { get; set; }
		
		public RandomSkillParameter()
		{
		}


		public RandomSkillParameter(float speedUpRate)
		{
			this.speedUpRate = speedUpRate;
		}
	}
}
