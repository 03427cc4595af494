/*
 * Gives each MonoBehaviour type T one lazily obtained instance. The getter first searches loaded
 * objects. If none is found, it builds a GameObject, using the Resources prefab named by T's
 * PrefabAttribute when there is one, and adds T if the object lacks it.
 */
using UnityEngine;

/// <summary>
/// シングルトンの基底クラス。シーンにないときは作り、シーンをまたいで保つ
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    // Prefab属性があればそのプレハブから作る
                    PrefabAttribute prefab = (PrefabAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
                    GameObject go = prefab == null ? new GameObject(typeof(T).Name) : (GameObject)Instantiate(Resources.Load(prefab.Name));
                    instance = go.GetComponent<T>();
                    if (instance == null)
                    {
                        instance = go.AddComponent<T>();
                    }
                    // Only a newly created object is kept across scene loads; an instance found in
                    // the scene is not marked.
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }
}
