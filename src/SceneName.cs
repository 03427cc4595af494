/*
 * On start, registers this GameObject as main root with MenuUIManager's instance, if one exists.
 */
using Gallerex.MonsterDash.Menu.Common;
using UnityEngine;

public class SceneName : MonoBehaviour {
  public SceneNameDefine.SCENE Scene;

  void Start() {
    var menuUIManager = MenuUIManager.Instance;
    if (menuUIManager != null) {
      menuUIManager.RegisterMainRootObject(gameObject);
    }
  }
}
