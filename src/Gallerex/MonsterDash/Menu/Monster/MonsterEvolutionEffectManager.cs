/*
 * Plays the evolution effect. Setup starts loading the before and after monster images, and Update
 * applies each one as soon as it is loaded. After effectTime seconds from Start, the production
 * screen is told to switch scene. Setup must run before the images can appear; until then both
 * names are null and Update does nothing.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Menu.Monster {
/// <summary>
/// 進化演出: 進化前・進化後のモンスター画像を差し替えて演出し、終わったら演出画面に次のシーンへ進ませる
/// </summary>
public class MonsterEvolutionEffectManager : MonoBehaviour
{
	[SerializeField] private UITexture beforeMonsterTexture;
	[SerializeField] private UITexture afterMonsterTexture;
	/// <summary>演出の長さ(秒)</summary>
	[SerializeField] private float effectTime = 4.0f;

	private ResourceManager resMng;
	private string beforeTextureName;
	private string afterTextureName;

	/// <summary>
	/// 進化前のモンスターと進化先のページ(分岐)から画像を読み込む
	/// </summary>
	public void Setup(int beforeMonsterId, int pageNo)
	{
		MonsterMasterPacket beforeMonster = MasterDataContainer.GetInstance().MonsterMasterDictionary[beforeMonsterId];
		// pageNo indexes the evolution branch list, so it must be in range for the chosen monster.
		int afterMonsterId = beforeMonster.monsterEvolutionEntityList[pageNo].evolutionMonsterId;
		MonsterMasterPacket afterMonster = MasterDataContainer.GetInstance().MonsterMasterDictionary[afterMonsterId];

		resMng = Singleton<ResourceManager>.Instance;
		beforeTextureName = LoadTexture(beforeMonster);
		afterTextureName = LoadTexture(afterMonster);
	}

	void Start()
	{
		// The timer does not wait for the images, so the scene can switch before they appear.
		Invoke("OnFinishEffect", effectTime);
	}

	void Update()
	{
		beforeTextureName = SetTexture(beforeMonsterTexture, beforeTextureName);
		afterTextureName = SetTexture(afterMonsterTexture, afterTextureName);
	}

	private string LoadTexture(MonsterMasterPacket monster)
	{
		// A modelId of 123 gives the texture name md00123.
		string textureName = "md" + monster.modelId.ToString("00000");
		// Loading is started only when the texture is not already fully loaded.
		if (resMng.GetLoadState(textureName) != ResourceManager.LoadState.END) {
			resMng.LoadAssetBundleData("data/", textureName);
			resMng.LoadTexture(string.Empty, textureName, textureName);
		}
		return textureName;
	}

	/// <summary>
	/// 読み込みが終わった画像を貼る(貼ったら null を返す)
	/// </summary>
	private string SetTexture(UITexture texture, string textureName)
	{
		// Returning null after applying stops further checks for that image, so each texture is
		// set once.
		if (textureName == null || resMng.GetLoadState(textureName) != ResourceManager.LoadState.END) {
			return textureName;
		}
		resMng.ReleaseAssetBundle(textureName);
		texture.mainTexture = resMng.GetTexture(textureName);
		texture.color = Color.white;
		return null;
	}

	private void OnFinishEffect()
	{
		FindObjectOfType<MonsterEvolutionProductionUIManager>().nextSceneSwitch();
	}
}
}
