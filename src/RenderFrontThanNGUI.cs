/*
 * On start, gives this object's material and each direct child's material a serialized render
 * queue, 4000 by default; grandchildren are left unchanged.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour {

  [SerializeField]
  private int _RenderQueue = 4000;

  void Start () {
    renderer.material.renderQueue = _RenderQueue;

    Transform transformSelf = transform;
    for(int i = 0; i < transformSelf.childCount; i++) {
      transformSelf.GetChild(i).gameObject.renderer.material.renderQueue = _RenderQueue;
    }
  }
}
