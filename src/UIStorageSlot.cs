using UnityEngine;

/// <summary>
/// Slot that displays an item from the items storage container.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into storage, passed unchanged to GetItem and Replace.
	/// </summary>
	public int slot;
	
	/// <summary>
	/// Item retrieved from the specified storage container.
	/// </summary>
	
	protected override InvGameItem observedItem
	{
		// Null when no storage is assigned, so the slot shows as empty.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}
	
	/// <summary>
	/// Drag & drop item calls this function to let us swap the items.
	/// It's up to us to return the item that was in the slot previously.
	/// Returning the same item flags the operation as a failure.
	/// </summary>
	
	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
