/*
 * Declares a component with no members, and ExecuteInEditMode lets its Unity callbacks run outside
 * play mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AllocationStats : MonoBehaviour {


}
