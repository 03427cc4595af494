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
	/// ページへ移る(ページ数の範囲に収める)
	/// </summary>
	public void gotoPage(int page)
	{
		CurrentPage = Mathf.Clamp(page, 0, Mathf.Max(totalPages - 1, 0));
	}
}
