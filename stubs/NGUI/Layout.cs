// Stand-in for NGUI: grids and tables that order and place their children (by name when sorted).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public OnReposition onReposition;
    public bool sorted;
    public bool repositionNow;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>Orders the active children (by name when sorted) and places them in rows of maxPerLine.</summary>
    public virtual void Reposition()
    {
        Arrange(transform, sorted, maxPerLine, cellWidth, cellHeight);
        if (onReposition != null) onReposition();
    }

    internal static void Arrange(Transform parent, bool sorted, int perLine, float cellWidth, float cellHeight)
    {
        List<Transform> children = parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
        if (sorted) children = children.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
        for (int i = 0; i < children.Count; i++)
        {
            if (sorted) children[i].SetAsLastSibling();
            int x = perLine > 0 ? i % perLine : i;
            int y = perLine > 0 ? i / perLine : 0;
            children[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, children[i].localPosition.z);
        }
    }
}

public class UITable : MonoBehaviour
{
    public bool sorted;
    public bool repositionNow;
    public int columns;
    public float cellHeight = 100f;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>Orders the active children (by name when sorted) and stacks them in rows of <c>columns</c>.</summary>
    public void Reposition()
    {
        UIGrid.Arrange(transform, sorted, columns, cellHeight, cellHeight);
    }
}
