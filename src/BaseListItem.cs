using UnityEngine;

/// <summary>
/// AdvanceListContentの行アイテムの基底クラス
/// </summary>
public class BaseListItem : MonoBehaviour
{
	/// <summary>
	/// 行にデータを設定する
	/// </summary>
	/// <param name="index">行の番号</param>
	/// <param name="obj">行のデータ</param>
	public virtual void OnSetItemData(int index, object obj)
	{
	}

	/// <summary>
	/// リストが停止した時
	/// </summary>
	public virtual void OnStoppedList()
	{
	}
}
