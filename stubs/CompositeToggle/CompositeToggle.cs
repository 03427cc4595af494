// Stand-in for CompositeToggle (mob-sakai): a toggle that keeps the value it is set to.
using UnityEngine;

public class CompositeToggle : MonoBehaviour
{
    public bool booleanValue;
    public int indexValue;
}
