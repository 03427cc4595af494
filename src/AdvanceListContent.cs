/*
 * Lays out one instance of the row prefab per data item, stacked downward by cellHeight, and hands
 * each row its item through BaseListItem.OnSetItemData. SetData rebuilds every row at once. The
 * two reload calls only set a flag, and LateUpdate then refreshes all rows once at the end of the
 * frame, so several requests in one frame cost a single pass.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// データ1件につき行プレハブ(BaseListItem)を1つ並べるリスト
/// </summary>
public class AdvanceListContent : MonoBehaviour
{
	/// <summary>
	/// 行のプレハブ
	/// </summary>
	[SerializeField]
	private GameObject itemPrefab;

	/// <summary>
	/// 行の高さ
	/// </summary>
	public float cellHeight;

	/// <summary>
	/// Feeds SetItemData by row index, so it must hold at least rowList.Count items; SetData turns
	/// a null list into an empty one.
	/// </summary>
	private List<object> dataList = new List<object>();

	private List<GameObject> rowList = new List<GameObject>();

	private bool reloadRequested;

	/// <summary>
	/// データを設定して行を作り直す
	/// </summary>
	public void SetData(List<object> list)
	{
		foreach (GameObject row in rowList) {
			Destroy(row);
		}
		rowList.Clear();
		dataList = list ?? new List<object>();

		for (int i = 0; i < dataList.Count; i++) {
			GameObject row = (GameObject)Instantiate(itemPrefab);
			row.transform.parent = transform;
			// Row i sits at y = -i * cellHeight, so a cellHeight of 40 puts row 3 at y = -120.
			row.transform.localPosition = new Vector3(0f, -i * cellHeight, 0f);
			row.SetActive(true);
			rowList.Add(row);
			SetItemData(i);
		}
		// OnStoppedList runs only after all rows exist and have received their data.
		foreach (GameObject row in rowList) {
			BaseListItem item = row.GetComponent<BaseListItem>();
			if (item != null) {
				item.OnStoppedList();
			}
		}
	}

	/// <summary>
	/// 先頭の行のデータが届いた時: 全行が表示中なので、フレームの終わりに全行を設定し直す
	/// </summary>
	public void ReloadFirstItem()
	{
		reloadRequested = true;
	}

	/// <summary>
	/// 最後の行のデータが届いた時: 全行が表示中なので、フレームの終わりに全行を設定し直す
	/// </summary>
	public void ReloadLastItem()
	{
		reloadRequested = true;
	}

	/// <summary>
	/// 届いたデータで、最後の行から先頭の行へ設定し直す
	/// </summary>
	private void LateUpdate()
	{
		if (!reloadRequested) {
			return;
		}
		reloadRequested = false;
		// Both reload calls refresh every row, not just the first or last one.
		for (int i = rowList.Count - 1; i >= 0; i--) {
			SetItemData(i);
		}
	}

	private void SetItemData(int index)
	{
		BaseListItem item = rowList[index].GetComponent<BaseListItem>();
		if (item != null) {
			item.OnSetItemData(index, dataList[index]);
		}
	}
}
