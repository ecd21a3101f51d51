using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A scroll list's rows. Once the list beside it has loaded, it makes instantateItemCount rows
/// from itemPrototype under its own transform, one ItemScale apart and named by index, lets the
/// IInfiniteScrollSetup beside it set up, then asks it to fill each row. As its transform (the
/// scroll content) moves, the rows that leave one end are carried to the other and filled again
/// with their new index.
/// </summary>
public class InfiniteScroll : MonoBehaviour
{
	[SerializeField]
	private RectTransform itemPrototype;
	[SerializeField]
	private int instantateItemCount = 9;
	public float ItemScale = 100f;
	public OnItemPositionChange onUpdateItem = new OnItemPositionChange ();
	private bool setup = false;
	private List<RectTransform> items = new List<RectTransform> ();	// 上の行から順に
	private int topIndex = 0;

	[System.Serializable]
	public class OnItemPositionChange : UnityEvent<int, GameObject>
	{
	}

	//-- 全ての Start の後（隣のリストが読み込まれてから）
	void Update ()
	{
		if (!setup) {
			setup = true;
			for (int i = 0; i < instantateItemCount; i++) {
				RectTransform item = Instantiate (itemPrototype);
				item.SetParent (transform, false);
				item.gameObject.SetActive (true);
				items.Add (item);
			}
			IInfiniteScrollSetup scrollSetup = GetComponent<IInfiniteScrollSetup> ();
			scrollSetup.OnPostSetupItems ();
			for (int i = 0; i < instantateItemCount; i++) {
				UpdateItem (items [i], i);
			}
		}
		int top = Mathf.FloorToInt (transform.localPosition.y / ItemScale);
		// 上に出た行を下へ
		while (topIndex < top) {
			RectTransform item = items [0];
			items.RemoveAt (0);
			items.Add (item);
			UpdateItem (item, topIndex + instantateItemCount);
			topIndex++;
		}
		// 下に出た行を上へ
		while (topIndex > top) {
			RectTransform item = items [items.Count - 1];
			items.RemoveAt (items.Count - 1);
			items.Insert (0, item);
			topIndex--;
			UpdateItem (item, topIndex);
		}
	}

	private void UpdateItem (RectTransform item, int index)
	{
		item.localPosition = new Vector3 (item.localPosition.x, -ItemScale * index);
		item.name = index.ToString ();
		onUpdateItem.Invoke (index, item.gameObject);
	}
}
