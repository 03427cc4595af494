/*
 * Writes the name of each object that collides with this one to the Unity log.
 */
using UnityEngine;
public class ColliderCheck : MonoBehaviour
{
void OnCollisionEnter(Collision c)
{
    Debug.Log( c.gameObject.name );
}
}   
