/// <summary>
/// Numbers shared by the item screens.
/// </summary>
public class Common
{
	//-- General.SelectedItemType の値
	public enum ItemType
	{
		helm = 1,
		ARMOR = 2,
		SHIELD = 3,
		shoes = 4,
		globe = 5,
		accesory = 6,
		weapon = 7
	}

	//-- General.ItemListViewType の値
	public enum ItemListViewType
	{
		equip = 3
	}

	//-- 並べ替えコンボボックスの項目順
	public enum SortIndex
	{
		LevelHigh = 1,
		LevelLow = 2,
		DefenceHigh = 3,
		DefenceLow = 4,
		Rank = 5,
		RankLow = 6,
		NewItem,
		OldItem
	}
}
