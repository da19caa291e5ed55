using UnityEngine;

/// <summary>
/// Slot that displays the specified item type from the equipped items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Without an equipment reference the slot shows nothing, and Replace hands the item back,
	/// which marks the swap as failed.
	/// </summary>
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;
	
	/// <summary>
	/// Retrieve the observed item.
	/// </summary>
	
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }
	/// <summary>
	/// Replace the observed item with something else.
	/// </summary>
	
	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
