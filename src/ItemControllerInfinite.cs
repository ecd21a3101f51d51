/*
 * Wires an InfiniteScroll to Item rows with no length limit: after setup it listens for row
 * updates, lets the ScrollRect move freely and passes every index straight to Item.UpdateItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent (typeof(InfiniteScroll))]
public class ItemControllerInfinite : UIBehaviour, IInfiniteScrollSetup {

	public void OnPostSetupItems ()
	{
		GetComponent<InfiniteScroll> ().onUpdateItem.AddListener (OnUpdateItem);
		GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Unrestricted;
	}
		
	public void OnUpdateItem (int itemIndex, GameObject obj)
	{
		Item item = obj.GetComponentInChildren <Item> ();
		item.UpdateItem (itemIndex);
	}
}
