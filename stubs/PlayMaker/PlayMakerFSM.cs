// Stand-in for PlayMaker: the FSM component; it reads its state graph from a text file when it starts.
using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    /// <summary>The folder of the graph files <c>&lt;Scene&gt;.&lt;FsmName&gt;.txt</c>; set by the host.</summary>
    public static string GraphFolder;

    string fsmName;
    Fsm fsm;

    /// <summary>The FSM's name; the object's name (a scene field's name) when none is set.</summary>
    public string FsmName { get { return string.IsNullOrEmpty(fsmName) ? gameObject.name : fsmName; } set { fsmName = value; } }

    public Fsm Fsm { get { return fsm ?? (fsm = new Fsm(this)); } }

    public string ActiveStateName { get { return Fsm.ActiveStateName; } }

    public void SendEvent(string eventName) { Fsm.Event(eventName); }

    void Start()
    {
        string file = GraphFile();
        if (file != null) Fsm.Start(File.ReadAllLines(file));
    }

    void Update() { Fsm.Update(); }

    /// <summary>
    /// The graph of this FSM: its scene is the host's scene root (the object's root) or the loaded level; else the graph
    /// that all scenes share, <c>&lt;FsmName&gt;.txt</c>.
    /// </summary>
    string GraphFile()
    {
        if (GraphFolder == null) return null;
        return new[] { transform.root.name + ".", Application.loadedLevelName + ".", "" }
            .Select(scene => Path.Combine(GraphFolder, scene + FsmName + ".txt")).FirstOrDefault(File.Exists);
    }

    /// <summary>An active FSM by its name.</summary>
    internal static PlayMakerFSM Find(string name)
    {
        return FindObjectsOfType<PlayMakerFSM>().FirstOrDefault(f => f.FsmName == name);
    }
}
