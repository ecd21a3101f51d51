using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A drop-down list of ComboBoxItems. Setting SelectedIndex, as a pick by the player does, raises
/// OnSelectionChanged with the index.
/// </summary>
public class ComboBox : MonoBehaviour
{
	public List<ComboBoxItem> Items = new List<ComboBoxItem> ();
	public event Action<int> OnSelectionChanged;
	private int selectedIndex;

	public int SelectedIndex {
		get { return selectedIndex; }
		set {
			selectedIndex = value;
			if (OnSelectionChanged != null) {
				OnSelectionChanged (value);
			}
		}
	}

	public void AddItems (params object[] list)
	{
		foreach (object o in list) {
			if (o is string) {
				Items.Add (new ComboBoxItem ((string)o));
			} else if (o is Sprite) {
				Items.Add (new ComboBoxItem ((Sprite)o));
			} else if (o is ComboBoxItem) {
				Items.Add ((ComboBoxItem)o);
			}
		}
	}

	//-- 項目が選ばれた時
	public void OnItemClicked (int index)
	{
		if (Items [index].OnSelect != null) {
			Items [index].OnSelect ();
		}
		SelectedIndex = index;
	}
}
