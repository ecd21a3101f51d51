using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A scroll list's rows. Once the list beside it has loaded, it makes instantateItemCount rows
/// from itemPrototype under its own transform, named by index, lets the IInfiniteScrollSetup
/// beside it set up, then asks it to fill each row.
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

	[System.Serializable]
	public class OnItemPositionChange : UnityEvent<int, GameObject>
	{
	}

	//-- 全ての Start の後（隣のリストが読み込まれてから）
	void Update ()
	{
		if (setup) {
			return;
		}
		setup = true;
		GameObject[] items = new GameObject[instantateItemCount];
		for (int i = 0; i < instantateItemCount; i++) {
			RectTransform item = Instantiate (itemPrototype);
			item.SetParent (transform, false);
			item.name = i.ToString ();
			item.gameObject.SetActive (true);
			items [i] = item.gameObject;
		}
		IInfiniteScrollSetup scrollSetup = GetComponent<IInfiniteScrollSetup> ();
		scrollSetup.OnPostSetupItems ();
		for (int i = 0; i < instantateItemCount; i++) {
			onUpdateItem.Invoke (i, items [i]);
		}
	}
}
