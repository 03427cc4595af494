/*
 * One evolution material slot, for either an evolution goods item or a required monster. For
 * GOODS, init finds how many of that goods id the player owns and shows its texture; if the
 * texture is not loaded yet, it starts an asset bundle load that Update polls. For MONSTER, init
 * counts the muIds already selected for this page and material id in the shared MonsterDataCache
 * and shows that monster's icon. Both paths compare the count with the amount needed, set
 * IsMaterialActive and the colors, and write a "have/need" label. Taps and holds are passed to the
 * top UI manager.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Monster
{
    public class MonsterEvolutionMaterial : MonoBehaviour
    {
		/// <summary>
		/// The page key into the cache's per-page selection lists.
		/// </summary>
		public int pageNo;
		
		public EvolutionMaterialTypeCode evolutionMaterialTypeCode;

		public int materialId;
		
		public int numMaterial;
		
		/// <summary>
		/// For GOODS this is the owned count; for MONSTER it is the number of muIds currently
		/// selected as material.
		/// </summary>
		public int possession;
		
		/// <summary>
		/// Set only for GOODS and MONSTER; any other type code keeps the previous value, which is
		/// false on a new component.
		/// </summary>
		public bool IsMaterialActive{ get; private set; }
		
		[SerializeField]
		private GameObject monsterIconPrefab;
		
		[SerializeField]
		private UITexture itemTexture;
		
		[SerializeField]
		private UILabel numMaterialLabel;
		
		[SerializeField]
		private MonsterEvolutionTopUIManager uiManager;
		
		[SerializeField]
		private UIPagedView pagedView;
		
		/// <summary>
		/// isLoad and itemTextureName carry a pending texture load from init to Update.
		/// </summary>
		private bool isLoad = false;
		private string itemTextureName = string.Empty;
		private ResourceManager resMng;
    	
		void Awake()
		{
			// init and Update use resMng, so they rely on Awake having run; Unity calls Awake when
			// the object is first instantiated or activated.
			resMng = ResourceManager.Instance;
		}

		// Update is called once per frame
		void Update()
		{
			if (isLoad)
			{
				if (itemTextureName != null)
				{
					if (resMng.GetLoadState(itemTextureName) == ResourceManager.LoadState.END)
					{
						// Once loading has ended, the bundle is released and the texture is read
						// from the manager; clearing isLoad stops the polling.
						resMng.ReleaseAssetBundle(itemTextureName);						
						itemTexture.mainTexture = resMng.GetTexture(itemTextureName);
						isLoad = false;
					}
				}
				else
				{
					// 対象ファイルがない場合は終了する
					isLoad = false;
				}
			}
		}

    	public void init(int pageNo, MonsterEvolutionMaterialEntity materialEntity)
		{
			this.pageNo = pageNo;
			evolutionMaterialTypeCode = materialEntity.evolutionMaterialTypeCode;
			materialId = materialEntity.materialId;
			numMaterial = materialEntity.numMaterial;
			
			possession = 0;
			// Types other than GOODS and MONSTER only get the count label at the end.
			if(evolutionMaterialTypeCode == EvolutionMaterialTypeCode.GOODS)
			{
				// 進化用素材
				Debug.Log("GOODS : materialId [" + materialId + "]");
				itemTexture.gameObject.SetActive(true);
				
				List<PlayerEvolutionGoodsPacket> evolutionGoodsPacketList = PlayerObject.getInstance().Player.evolutionGoodsPacketList;
				PlayerEvolutionGoodsPacket evolutionGoodsPacket = null;
				// Uses the first packet with a matching id; if none matches, possession stays 0.
				foreach (PlayerEvolutionGoodsPacket packet in evolutionGoodsPacketList)
				{
					if (packet.evolutionGoodsId == materialId)
					{
						evolutionGoodsPacket = packet;
						break;
					}
				}

				// テクスチャ表示
				this.itemTextureName = "eg" + materialId.ToString("00000");
				if (resMng.GetLoadState(itemTextureName) == ResourceManager.LoadState.END)
				{
					itemTexture.mainTexture = resMng.GetTexture(itemTextureName);
					isLoad = false;
				}
				else
				{
					// The bundle and texture loads are requested together; mainTexture stays null
					// until Update assigns it.
					resMng.LoadAssetBundleData("data/", itemTextureName, 0);
					resMng.LoadTexture(string.Empty, itemTextureName, itemTextureName, 0);
					itemTexture.mainTexture = null;
					isLoad = true;
				}
				
				if (evolutionGoodsPacket != null)
				{
					this.possession = evolutionGoodsPacket.numEvolutionGoods;
				}
				else
				{
					this.possession = 0;
				}
				
				// Having exactly enough counts as enough: 3 owned of 3 needed is active, while 2
				// of 3 is inactive with a red label.
				if (this.possession >= this.numMaterial)
				{
					this.IsMaterialActive = true;
					itemTexture.color = Color.white;
					numMaterialLabel.color = Color.white;
				}
				else
				{
					this.IsMaterialActive = false;
					itemTexture.color = MenuConstants.EVOLUTION_MATERIAL_ICON_INACTIVE_COLOR;
					numMaterialLabel.color = Color.red;
				}
			}
			else if(evolutionMaterialTypeCode == EvolutionMaterialTypeCode.MONSTER)
			{
				// 進化用素材のモンスター
				Debug.Log("MONSTER : monsterId [" + materialId + "]");

				// 所持数からカウント
				MonsterDataCache cacheObj = MonsterDataCache.getInstance();
				// The nested dictionary and list are created on demand so that counting works
				// before anything is selected, and these empty entries stay in the shared cache.
				if (!cacheObj.MonsterEvolutionMaterialMuIdListDicDic.ContainsKey(pageNo))
				{
					cacheObj.MonsterEvolutionMaterialMuIdListDicDic.Add(pageNo, new Dictionary<int, List<long>>());
				}

				// 素材として選択されているmuIdリストを参照する。
				Dictionary<int, List<long>> materialMuIdListDic = cacheObj.MonsterEvolutionMaterialMuIdListDicDic[pageNo];
				if (!materialMuIdListDic.ContainsKey(materialId))
				{
					materialMuIdListDic.Add(materialId, new List<long>());
				}
				// For example, 2 selected muIds against 3 needed gives a red "2/3".
				this.possession = materialMuIdListDic[materialId].Count;

				// 画像
				itemTexture.gameObject.SetActive(false);

				MasterDataContainer masterContainer = MasterDataContainer.GetInstance();

				// A materialId with no master record throws KeyNotFoundException.
				MonsterMasterPacket monsterMaster = masterContainer.MonsterMasterDictionary[materialId];

				// モンスターを表示
				GameObject obj = (GameObject)Instantiate(this.monsterIconPrefab,
				                                         Vector3.zero,
				                                         Quaternion.identity);

				MonsterIcon monsterIcon = obj.GetComponent<MonsterIcon>();
				monsterIcon.InitializeFromMonsterMasterPacket(monsterMaster, 1, 1);
				monsterIcon.SetObjectActiveLock(false);
				monsterIcon.SetObjectActiveNew(false);		
				monsterIcon.SetObjectActiveTarget(false);
				monsterIcon.SetObjectActiveUse(false);
				monsterIcon.SetObjectActivePerfectSilver(false);
				monsterIcon.SetObjectActivePerfectGold(false);
				
				// 非表示
				monsterIcon.levelLabel.text = string.Empty;
				
				obj.transform.parent = this.transform;
				obj.transform.localScale = Vector3.one;
				// Placed 6 units up from the slot's origin instead of at zero like the other
				// icons.
				obj.transform.localPosition = new Vector3(0, 6, 0);



				if (this.possession >= this.numMaterial)
				{
					this.IsMaterialActive = true;
					monsterIcon.SetColor(Color.white);
					numMaterialLabel.color = Color.white;
				}
				else
				{
					this.IsMaterialActive = false;
					monsterIcon.SetColor(MenuConstants.EVOLUTION_MATERIAL_ICON_INACTIVE_COLOR);
					numMaterialLabel.color = Color.red;
				}
			}


			// Shows "possession/numMaterial", for example "1/2".
			numMaterialLabel.text = string.Format("{0}/{1}", possession, numMaterial);

		}
		
		public void OnTapMaterial()
		{
			// Every non-MONSTER type, including ones init does not handle, goes to the goods tap
			// handler.
			if(evolutionMaterialTypeCode != EvolutionMaterialTypeCode.MONSTER)
			{
				uiManager.OnTapMaterialGoods();
				return;
			}
			// The slot passes itself so the manager can read pageNo, materialId and the counts.
			uiManager.OnTapMaterial(this);
		}
		
		public void OnHoldMaterial()
		{
			// Holding only does something for monster materials.
			if(evolutionMaterialTypeCode != EvolutionMaterialTypeCode.MONSTER)
			{
				return;
			}

			uiManager.OnHoldMonsterFromMonsterId(materialId, MonsterEvolutionTopUIManager.HoldMonsterKind.Material);			
		}
	}
}
