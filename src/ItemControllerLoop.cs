/*
 * Sets the surrounding ScrollRect to move without limits and passes row indexes to Item.UpdateItem
 * only until OnPostSetupItems has run; from then on, OnUpdateItem returns at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent (typeof(InfiniteScroll))]
public class ItemControllerLoop : UIBehaviour, IInfiniteScrollSetup {

	bool isSetuped;
	public void OnPostSetupItems ()
	{
		GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Unrestricted;
		isSetuped = true;
	}

	public void OnUpdateItem (int itemIndex, GameObject obj)
	{
		if (isSetuped) {
			return;
		}
		Item item = obj.GetComponentInChildren <Item> ();
		item.UpdateItem (itemIndex);
	}
}
