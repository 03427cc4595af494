/*
 * Remembers the local position at Awake and, when updatePosition is called, puts the transform
 * back there so the message restarts.
 */
using UnityEngine;

/// <summary>
/// 流れるメッセージの位置を管理する
/// </summary>
public class MessageMoveOut : MonoBehaviour
{
    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    /// <summary>
    /// メッセージを変えた時、開始位置に戻す
    /// </summary>
    public void updatePosition()
    {
        transform.localPosition = startPosition;
    }
}
