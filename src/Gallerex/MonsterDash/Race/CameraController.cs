/*
 * Keeps the race camera's x on a followed player. Initialize clears the target and sets the
 * orthographic size. UpdateProc copies the player's x on each call and leaves y and z unchanged.
 * Two static helpers set any camera's whole position or only its y.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レースのメインカメラ。追従するプレイヤーに横位置を合わせる
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        /// <summary>追従するプレイヤー (nullなら追従しない)</summary>
        public Player FollowPlayer { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            FollowPlayer = null;
            // Needs a Camera component on the same GameObject.
            GetComponent<Camera>().orthographicSize = RaceConstants.fOrthoGraphicSize;
        }

        /// <summary>
        /// 追従するプレイヤーの横位置に合わせる
        /// </summary>
        public void UpdateProc()
        {
            // With no target, the camera stays where it is.
            if (FollowPlayer == null)
            {
                return;
            }
            Vector3 pos = transform.position;
            pos.x = FollowPlayer.transform.position.x;
            transform.position = pos;
        }

        /// <summary>
        /// カメラの位置を設定する
        /// </summary>
        public static void SetPosition(Camera camera, Vector3 position)
        {
            camera.transform.position = position;
        }

        /// <summary>
        /// カメラの縦位置だけを設定する
        /// </summary>
        public static void SetForceVerticalPos(Camera camera, float posY)
        {
            Vector3 pos = camera.transform.position;
            pos.y = posY;
            camera.transform.position = pos;
        }
    }
}
