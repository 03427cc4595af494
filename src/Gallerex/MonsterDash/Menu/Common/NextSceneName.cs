/*
 * Holds a scene chosen in the inspector and turns it into a scene name through
 * SceneNameDefine.SceneNameDictionary. It returns an empty string when the scene has no entry in
 * that dictionary.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// ボタンなどが持つ移動先のシーン
	/// </summary>
	public class NextSceneName : MonoBehaviour
	{
		/// <summary>
		/// 移動先のシーン
		/// </summary>
		public SceneNameDefine.SCENE nextScene = SceneNameDefine.SCENE.INVALID;

		/// <summary>
		/// 移動先のシーン名。名前のないシーンなら空文字
		/// </summary>
		public string getNextSceneName()
		{
			string sceneName;
			return SceneNameDefine.SceneNameDictionary.TryGetValue(nextScene, out sceneName) ? sceneName : string.Empty;
		}
	}
}
