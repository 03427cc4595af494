/*
 * Preloads an icon texture for every monster in master data from the "Icon" asset bundle through
 * ResourceManager, and tracks when the loads finish. Load requests the bundle and one texture per
 * monster. Update must be called by the owner each frame; every five seconds it polls each key's
 * load state and releases the bundle once none is START or WAIT. Release frees every requested
 * texture and the bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Common
{
	public class MonsterIconCache {

        /// <summary>
        /// One entry per requested icon key, holding the key and a load state.
        /// </summary>
        private struct IconInfo{
            public string fileName;
            public ResourceManager.LoadState state;
        }

        private bool isLoading = false;
        private float checkTimer;
        /// <summary>
        /// Seconds between load-state polls; at 60 frames per second that is about 300 frames.
        /// </summary>
        private readonly float LOAD_CHECK_TIME = 5f;
        private List<IconInfo> iconInfoList = new List<IconInfo>();
        private ResourceManager resourceManager = null;
	
        public MonsterIconCache()
        {
        }

        public void Update()
        {
            if(isLoading){

                // The timer runs only while loading, and the first poll comes five seconds after
                // Load.
                checkTimer += Time.deltaTime;

                if (checkTimer >= LOAD_CHECK_TIME)
                {
                    checkTimer = 0f;

                    // Cleared before the loop and set again if any key is still START or WAIT, so
                    // the bundle is released only after a poll finds every load done.
                    isLoading = false;
                    for(int i = 0; i < iconInfoList.Count ; i++){
                        IconInfo iinfo= iconInfoList[i];
                        iinfo.state = resourceManager.GetLoadState( iconInfoList[i].fileName );
                        if(iinfo.state == ResourceManager.LoadState.START || iinfo.state == ResourceManager.LoadState.WAIT){
                            Debug.Log("MonsterIconCache Load : " + iinfo.fileName);
                            isLoading = true;
                        }
                    }
                    if(isLoading == false){
                        resourceManager.ReleaseAssetBundle("Icon");
                        Debug.Log("MonsterIconCache Load : END");
                    }
                }

            }
        }

        //! キャッシュ開始
        public void Load(){

            // リソースマネージャー
            resourceManager = ResourceManager.Instance;

            //! 読み込みリストクリア
            iconInfoList.Clear();

            // マスターパックロード
            resourceManager.LoadAssetBundleData(
                "data/",
                "Icon",
                0
            );
            //ダウンロード済みモンスター
            Dictionary<int, Gallerex.MonsterDash.Packet.MonsterMasterPacket> masterDict =
            MasterDataContainer.GetInstance().MonsterMasterDictionary;
			
			foreach(KeyValuePair<int, Gallerex.MonsterDash.Packet.MonsterMasterPacket> pair in masterDict){
				
				//アイコン
				string keyName = "mi" + pair.Value.modelId.ToString("00000");
				
				//! ロード開始
				ResourceManager.Instance.LoadTexture(
					"",
					keyName,
					"Icon",
					1
				);
                IconInfo icon = new IconInfo();
                icon.fileName = keyName;
                icon.state = ResourceManager.LoadState.START;
                iconInfoList.Add(icon);
			}	
			checkTimer = 0f;
            isLoading = true;
        }

        //! キャッシュリソース開放
        public void Release(){

            // Fetches the instance again, so it also works if Load was never called; the list is
            // empty then and only the bundle is released.
            resourceManager = ResourceManager.Instance;
            for(int i = 0; i < iconInfoList.Count ; i++){
                resourceManager.Release( iconInfoList[i].fileName );
            }
            iconInfoList.Clear();
            resourceManager.ReleaseAssetBundle("Icon");
        }
	}
}
