/*
 * Callback contract for an infinite scroll list: one post-setup hook and one per-item update hook.
 */
using UnityEngine;
using UnityEngine.UI;

public interface  IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemIndex, GameObject obj);
}
