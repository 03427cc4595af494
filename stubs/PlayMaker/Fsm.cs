// Stand-in for PlayMaker: the state machine that runs a graph file's states, actions and transitions.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Runs a graph read from lines such as
    /// <c>state Name</c> (the first one starts), <c>call Method</c>, <c>load Scene</c>, <c>add Scene</c>,
    /// <c>wait Seconds</c>, <c>send Fsm EVENT</c>, <c>destroy</c> (the FSM's scene root), <c>on EVENT State</c>;
    /// <c>#</c> starts a comment.
    /// </summary>
    public class Fsm
    {
        class State
        {
            public string name;
            public readonly List<string[]> actions = new List<string[]>();
            public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        }

        readonly PlayMakerFSM owner;
        readonly Dictionary<string, State> states = new Dictionary<string, State>();
        readonly Dictionary<string, FsmString> strings = new Dictionary<string, FsmString>();
        State active;
        int entry;
        int next;
        float resumeAt = -1f;

        internal Fsm(PlayMakerFSM owner) { this.owner = owner; }

        public string ActiveStateName { get { return active == null ? "" : active.name; } }

        public FsmString GetFsmString(string name)
        {
            FsmString v;
            if (!strings.TryGetValue(name, out v)) strings[name] = v = new FsmString { Name = name };
            return v;
        }

        /// <summary>Takes the active state's transition for the event; an event without one is ignored.</summary>
        public void Event(string eventName)
        {
            string to;
            if (active == null || !active.transitions.TryGetValue(eventName, out to)) return;
            State state;
            if (!states.TryGetValue(to, out state)) { Debug.LogError(owner.FsmName + ": no state " + to); return; }
            Enter(state);
        }

        internal void Start(string[] lines)
        {
            State state = null;
            State first = null;
            foreach (string line in lines)
            {
                string[] w = line.Split('#')[0].Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "state") { states[w[1]] = state = new State { name = w[1] }; first = first ?? state; }
                else if (w[0] == "on") state.transitions[w[1]] = w[2];
                else state.actions.Add(w);
            }
            if (first != null) Enter(first);
        }

        internal void Update()
        {
            if (resumeAt >= 0f && Time.time + 1e-6f >= resumeAt) { resumeAt = -1f; Run(); }
        }

        void Enter(State state)
        {
            active = state;
            entry++;
            next = 0;
            resumeAt = -1f;
            Run();
        }

        /// <summary>Runs the state's actions from <c>next</c> until a wait or a transition; then sends FINISHED.</summary>
        void Run()
        {
            int run = entry;
            while (run == entry && next < active.actions.Count)
            {
                string[] a = active.actions[next++];
                switch (a[0])
                {
                    case "call":
                        for (Transform t = owner.transform; t != null && !Engine.Send(t.gameObject, a[1], null); t = t.parent) { }
                        break;
                    case "load": Application.LoadLevel(Value(a[1])); break;
                    case "add": Application.LoadLevelAdditive(Value(a[1])); break;
                    case "destroy": Object.Destroy(owner.transform.root.gameObject); break;
                    case "send":
                        PlayMakerFSM other = PlayMakerFSM.Find(a[1]);
                        if (other != null) other.Fsm.Event(a[2]);
                        break;
                    case "set":
                        PlayMakerFSM target = PlayMakerFSM.Find(a[1]);
                        if (target != null) target.Fsm.GetFsmString(a[2]).Value = a[3];
                        break;
                    case "wait": resumeAt = Time.time + float.Parse(a[1], CultureInfo.InvariantCulture); return;
                    default: Debug.LogError(owner.FsmName + ": unknown action " + a[0]); break;
                }
            }
            if (run == entry) Event("FINISHED");
        }

        /// <summary>A word of the graph, or the string variable that <c>$Name</c> names.</summary>
        string Value(string word) { return word.StartsWith("$") ? GetFsmString(word.Substring(1)).Value : word; }
    }

    public class FsmString
    {
        public string Name;
        public string Value = "";
    }
}
