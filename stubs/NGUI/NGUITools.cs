// Stand-in for NGUI: NGUITools (children, activation, destruction) and Localization (a key table that the host or SDK loads).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of <c>prefab</c> as a child of <c>parent</c>, at its origin, on its layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    /// <summary>Destroys an object; a GameObject (or a Transform's) leaves its parent at once.</summary>
    public static void Destroy(Object obj)
    {
        GameObject go = obj is Transform ? ((Transform)obj).gameObject : obj as GameObject;
        if (go != null) { go.transform.SetParent(null, false); obj = go; }
        if (obj != null) Object.Destroy(obj);
    }
}

/// <summary>NGUI's localization: a key table that the host or the SDK loads; an unknown key gives itself.</summary>
public static class Localization
{
    public static readonly Dictionary<string, string> dictionary = new Dictionary<string, string>();

    public static void Load(IDictionary<string, string> table)
    {
        foreach (KeyValuePair<string, string> pair in table) dictionary[pair.Key] = pair.Value;
    }

    public static bool Exists(string key) { return dictionary.ContainsKey(key); }

    public static string Get(string key)
    {
        string text;
        return key != null && dictionary.TryGetValue(key, out text) ? text : key;
    }
}
