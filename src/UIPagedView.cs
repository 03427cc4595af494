using UnityEngine;

/// <summary>
/// ページ送りのスクロールビュー
/// </summary>
public class UIPagedView : MonoBehaviour
{
	/// <summary>
	/// ページをめくるスクロールビュー
	/// </summary>
	public UIScrollView draggablePanel;

	/// <summary>
	/// ページ数
	/// </summary>
	public int totalPages;

	/// <summary>
	/// ページ数
	/// </summary>
	public int TotalPages {
		get { return totalPages; }
		set { totalPages = value; }
	}

	/// <summary>
	/// 今のページ(0から)
	/// </summary>
	public int CurrentPage { get; private set; }

	/// <summary>
	/// ページへ移り(ページ数の範囲に収める)、画面にページめくりの終了を知らせる
	/// </summary>
	public void gotoPage(int page)
	{
		// Max keeps the upper bound at 0 when totalPages is 0 or less, so the page then stays 0.
		CurrentPage = Mathf.Clamp(page, 0, Mathf.Max(totalPages - 1, 0));
		// Sent even when the page did not change, as with a zero drag or a drag past the last
		// page.
		SendMessageUpwards("OnEndPage", SendMessageOptions.DontRequireReceiver);
	}

	private float dragX;

	/// <summary>
	/// ドラッグ開始: 画面にページめくりの開始を知らせる
	/// </summary>
	void OnDragStart()
	{
		// Reset so that only this drag's own movement decides the direction.
		dragX = 0f;
		SendMessageUpwards("OnBeginPage", SendMessageOptions.DontRequireReceiver);
	}

	void OnDrag(Vector2 delta)
	{
		dragX += delta.x;
	}

	/// <summary>
	/// ドラッグ終了: 左へのドラッグで次、右へで前のページへ移る
	/// </summary>
	void OnDragEnd()
	{
		// Only the sign of the summed horizontal drag counts, so any distance moves one page at
		// most.
		gotoPage(CurrentPage + (dragX < 0f ? 1 : dragX > 0f ? -1 : 0));
	}
}
