/*
 * Scrolls a child BackGround continuously for testing, starting it with the main camera and
 * lowering this object by 500.
 */
using UnityEngine;
using Gallerex.MonsterDash.Race;

public class TestCourseBackgroundScript : MonoBehaviour {

	private BackGround background;

	private float posX =  0.0f;

	[SerializeField]private float mainScrollSpeed = 5f;

	void Start () {
		background = gameObject.GetComponentInChildren<BackGround>();
		background.RequestBackGround (Camera.main);
		gameObject.transform.localPosition =  new Vector3(0, -500, 0);
		posX = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		// Grows per frame, not per second: at speed 5, 60 frames scroll 300.
		posX += mainScrollSpeed;
		background.SetBackGroundPosition(posX);
	}
}
