/*
 * A singleton that preloads effect prefabs before a race. The initResource coroutine walks a fixed
 * list of effect IDs, then the action-skill effect of every monster in the cached race teams. For
 * each ID, it requests the asset bundle and prefab unless they are already loaded. It yields once
 * per frame until loading ends or fails, then stores the prefab along with an inactive instance.
 * isInit becomes true only after both passes. GetEffectObj creates new instances from the stored
 * prefabs, so it needs initResource to have created the dictionaries first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクトキャッシュ
    /// </summary>
    public class EffectObjectCacheManager
    {
        /// <summary>
        /// Prefabs keyed by effect ID. Only IDs whose load returned an object are added.
        /// </summary>
        Dictionary<int, UnityEngine.Object> effectPrefabs;
        /// <summary>
        /// Inactive instances made during loading are kept here. GetEffectObj does not hand them
        /// out; it instantiates fresh copies from effectPrefabs.
        /// </summary>
        Dictionary<int, GameObject> cacheGameObjects;

        /// <summary>
        /// Effects loaded for every race regardless of team. Any entry equal to -1 is skipped.
        /// </summary>
        List<int> cacheList = new List<int>()
        {
            RaceConstants.EFFECT_ID_SWITCH_RUNNER,
            RaceConstants.EFFECT_ID_FORCED_SWITCH_RUNNER,
            RaceConstants.EFFECT_ID_CHECK_POINT_ITEM,
            RaceConstants.EFFECT_ID_ITEM_SKILL_RECOVERY,
            RaceConstants.EFFECT_ID_ITEM_STAMINA_RECOVERY,
            RaceConstants.EFFECT_ID_ITEM_STAR,
            RaceConstants.EFFECT_ID_ITEM_BOMB_A,
            RaceConstants.EFFECT_ID_ITEM_BOMB_B,
            RaceConstants.EFFECT_ID_LOW_STAMINA,
            RaceConstants.EFFECT_ID_NICE_DASH,
            RaceConstants.EFFECT_ID_PERFECT_DASH,
            RaceConstants.EFFECT_ID_PHOTO_FINISH,
            RaceConstants.EFFECT_ID_DASH_1,
            RaceConstants.EFFECT_ID_DASH_2,
            RaceConstants.EFFECT_ID_DASH_3,
            RaceConstants.EFFECT_ID_DASH_4,
            RaceConstants.EFFECT_ID_DASH_5,
            RaceConstants.EFFECT_ID_SKILL_DAMAGE,
            RaceConstants.EFFECT_ID_ANTI_SKILL,
        };
        #region Singleton

        private EffectObjectCacheManager() { }
        private static EffectObjectCacheManager instance = new EffectObjectCacheManager();
        public static EffectObjectCacheManager Instance
        {
            get { return instance; }
        }

        #endregion Singleton

        /// <summary>
        /// False while initResource runs and true after it completes. Callers can poll this flag
        /// while the coroutine is running.
        /// </summary>
        public bool isInit { get; private set; }

        public IEnumerator initResource()
        {
            isInit = false;

            ResourceManager resourceManager = ResourceManager.Instance;
            MasterDataContainer mdc = MasterDataContainer.GetInstance();

            // Both dictionaries are replaced on every call, so results from an earlier run are no
            // longer reachable here.
            effectPrefabs = new Dictionary<int, UnityEngine.Object>();
            cacheGameObjects = new Dictionary<int, GameObject>();
            for (int i = 0; i < cacheList.Count; i++)
            {
                var id = cacheList[i];
                if (id == -1)
                    continue;
                // 無ければロードする
                string path = string.Format("Effect/Data/effect{0:D3}/", id);
                string abName = string.Format("effect{0:D3}", id);
                string fileName = string.Format("pEffect{0:D3}.prefab", id);

                // ロード要求
                if (resourceManager.GetLoadState(fileName) != ResourceManager.LoadState.END)
                {
                    resourceManager.LoadAssetBundleData("data/", abName);
                    resourceManager.LoadData(path, fileName, abName);
                }
                // ERROR also ends the wait, so a failed load only logs a message and does not
                // stall the coroutine.
                while (resourceManager.GetLoadState(fileName) != ResourceManager.LoadState.END && resourceManager.GetLoadState(fileName) != ResourceManager.LoadState.ERROR)
                {
                    yield return null;
                }

                // ロード結果取り出し
                UnityEngine.Object res = resourceManager.GetObject(fileName);
                if (res != null)
                {
                    // 辞書に格納
                    effectPrefabs[id] = res;

                    // キャッシュオブジェクトを生成、キャッシュする
                    GameObject cacheObject = (GameObject)UnityEngine.Object.Instantiate(res);
                    cacheObject.SetActive(false);
                    cacheGameObjects[id] = cacheObject;
                }
                else
                {
                    Debug.Log("### Resource " + path + fileName + " is Not Found!");
                }
            }

            // 参加しているチームに含まれる必殺スキル用エフェクトもキャッシュする
            List<RaceTeamPacket> raceTeamList = RaceDataCache.GetInstance().Race.raceTeamPacketList;
            foreach(var team in raceTeamList)
            {
                foreach(var monster in team.raceMonsterPacketList)
                {
                    // The dictionary indexers throw if the monster ID or its action-skill ID is
                    // missing from master data.
                    var mmp = mdc.MonsterMasterDictionary[monster.monsterId];
                    var asmp = mdc.ActionSkillDictionary[mmp.actionSkillId];
                    int id = asmp.effectId;

                    // IDs already present are skipped, which covers the fixed effects and skills
                    // shared by several monsters. A failed ID is not stored, so a later monster
                    // with the same skill tries it again.
                    if (!effectPrefabs.ContainsKey(id))
                    {
                        // 無ければロードする
                        string path = string.Format("Effect/Data/effect{0:D3}/", id);
                        string abName = string.Format("effect{0:D3}", id);
                        string fileName = string.Format("pEffect{0:D3}.prefab", id);

                        // ロード要求
                        if (resourceManager.GetLoadState(fileName) != ResourceManager.LoadState.END)
                        {
                            resourceManager.LoadAssetBundleData("data/", abName);
                            resourceManager.LoadData(path, fileName, abName);
                        }
                        while (resourceManager.GetLoadState(fileName) != ResourceManager.LoadState.END && resourceManager.GetLoadState(fileName) != ResourceManager.LoadState.ERROR)
                        {
                            yield return null;
                        }

                        // ロード結果取り出し
                        UnityEngine.Object res = resourceManager.GetObject(fileName);
                        if (res != null)
                        {
                            // 辞書に格納
                            effectPrefabs[id] = res;

                            // キャッシュオブジェクトを生成、キャッシュする
                            GameObject cacheObject = (GameObject)UnityEngine.Object.Instantiate(res);
                            cacheObject.SetActive(false);
                            cacheGameObjects[id] = cacheObject;
                        }
                        else
                        {
                            Debug.Log("### Resource " + path + fileName + " is Not Found!");
                        }
                    }
                }
            }

            isInit = true;
        }

        public GameObject GetEffectObj(int effectId)
        {
            // Returns null for any ID that was never loaded or failed to load, so callers must
            // check the result.
            if (effectPrefabs.ContainsKey(effectId))
            {
                // Each call creates a new active instance at the world origin, and the caller owns
                // it.
                var inst = (GameObject)UnityEngine.Object.Instantiate(effectPrefabs[effectId], Vector3.zero, Quaternion.identity);
                inst.SetActive(true);
                return inst;
            }
            else
            {
                Debug.LogWarning("### effect " + effectId.ToString() + " is Not in Cache!");
            }
            return null;
        }
    }
}
