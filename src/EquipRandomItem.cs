using UnityEngine;

/// <summary>
/// Example script showing how to equip a random item when the object gets clicked on.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Picks only from the first database in InvDatabase.list, and its list index is passed as
		// the item ID.
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int max = 12;

		// Integer Random.Range excludes items.Count, so every index is valid.
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];
		InvGameItem item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, max);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
