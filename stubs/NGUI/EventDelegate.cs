// Stand-in for NGUI: EventDelegate, a callback or a method of a target (by name, with parameters) that NGUI's events call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public object obj;
    }

    public MonoBehaviour target;
    public string methodName;
    readonly Callback callback;
    Parameter[] parms;

    public EventDelegate() { }

    public EventDelegate(Callback call) { callback = call; }

    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    MethodInfo Method
    {
        get
        {
            if (target == null || string.IsNullOrEmpty(methodName)) return null;
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName);
        }
    }

    /// <summary>One parameter for each of the target method's parameters.</summary>
    public Parameter[] parameters
    {
        get
        {
            if (parms == null)
            {
                MethodInfo m = Method;
                parms = m == null ? new Parameter[0] : m.GetParameters().Select(p => new Parameter()).ToArray();
            }
            return parms;
        }
    }

    public bool Execute()
    {
        if (callback != null) { callback(); return true; }
        MethodInfo m = Method;
        if (m == null) return false;
        try
        {
            m.Invoke(target, parameters.Select(p => p.obj).ToArray());
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        return true;
    }

    /// <summary>
    /// NGUI's Execute also removes oneShot delegates after they run, but this stub has no oneShot,
    /// so every delegate stays.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToList()) if (d != null) d.Execute();
    }

    /// <summary>
    /// Unlike NGUI's Set, which returns the new EventDelegate, this stub returns nothing.
    /// </summary>
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }
}
