using UnityEngine;

/// <summary>
/// Example of loading equipment outside the game, and attaching it to this object.
/// </summary>
[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			// Adds the equipment component when absent so the items always have a target.
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range excludes the upper bound, so quality is drawn from values 0 to
			// 11.
			int max = 12;

			foreach (int id in itemIDs)
			{
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, max);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equip.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// We no longer need this script, so we might as well remove it
		Destroy(this);
	}
}
