// Stand-in for iTween: scale and move tweens that run their time on the engine's frame loop, then send oncomplete; paths by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>Easing is linear here, whatever the type.</summary>
    public enum EaseType { linear }

    string kind;
    Hashtable args;
    float time;
    float elapsed;
    Vector3 from;
    Vector3 to;
    Vector3[] path;
    bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Scales the object to the "x", "y", "z" it is given over "time" seconds.</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, target.transform.localScale); }

    /// <summary>Moves the object to "x", "y", "z" (world position) or along "path" over "time" seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, target.transform.position); }

    /// <summary>The point at <c>percent</c> of the way along the path (straight between its points).</summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1) return path[0];
        float f = Mathf.Clamp01(percent) * (path.Length - 1);
        int i = Mathf.Min((int)f, path.Length - 2);
        return Vector3.Lerp(path[i], path[i + 1], f - i);
    }

    /// <summary>Starts a tween; one of the same kind that runs on the object stops, as iTween does.</summary>
    static void Launch(GameObject target, string kind, Hashtable args, Vector3 start)
    {
        foreach (iTween old in target.GetComponents<iTween>().Where(t => t.kind == kind))
        {
            old.stopped = true;
            DestroyImmediate(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.from = start;
        tween.to = new Vector3(Get(args, "x", start.x), Get(args, "y", start.y), Get(args, "z", start.z));
        tween.path = args["path"] as Vector3[];
    }

    static float Get(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Vector3 v = path != null && path.Length > 0 ? PointOnPath(path, p) : Vector3.Lerp(from, to, p);
        if (kind == "scale") transform.localScale = v; else transform.position = v;
        if (p < 1f) return;
        stopped = true;
        Destroy(this);
        string oncomplete = args["oncomplete"] as string;
        GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
        if (oncomplete != null) target.SendMessage(oncomplete, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>A named path of nodes that iTween moves along.</summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath found = FindObjectsOfType<iTweenPath>().FirstOrDefault(p => string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase));
        if (found == null) { Debug.LogError("No path with that name (" + requestedName + ") exists!"); return null; }
        return found.nodes.ToArray();
    }
}
