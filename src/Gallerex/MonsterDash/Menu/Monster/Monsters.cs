/*
 * Holds an inspector-assigned array of GameObjects and returns either the whole array or one
 * element by index.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Monster
{
	/// <summary>
	/// 並んだモンスターの枠をまとめて持つ
	/// </summary>
	public class Monsters : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] monsterArray;

		public GameObject[] MonsterArray
		{
			get { return monsterArray; }
		}

		public GameObject GetMonster(int index)
		{
			return monsterArray[index];
		}
	}
}
