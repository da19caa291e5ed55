// Stand-in for NGUI 2.x's example inventory (items, databases, equipment, item slots and storage): plain working behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }

    public int id16;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Cursed,
        Damaged,
        Worn,
        Sturdy,
        Polished,
        Improved,
        Crafted,
        Superior,
        Enchanted,
        Epic,
        Legendary,
    }

    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;
    int mBaseItemID;
    InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem bi)
    {
        mBaseItemID = id;
        mBaseItem = bi;
    }

    public InvBaseItem baseItem
    {
        get { return mBaseItem ?? (mBaseItem = InvDatabase.FindByID(mBaseItemID)); }
    }
}

public class InvDatabase : MonoBehaviour
{
    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvDatabase[] list
    {
        get { return (InvDatabase[])FindObjectsOfType(typeof(InvDatabase)); }
    }

    // The upper 16 bits name the database, the lower 16 the item's id16 in it.
    public static InvBaseItem FindByID(int id32)
    {
        foreach (InvDatabase db in list)
        {
            if (db.databaseID != (id32 >> 16)) continue;
            foreach (InvBaseItem item in db.items)
                if (item != null && item.id16 == (id32 & 0xFFFF)) return item;
        }
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    InvGameItem[] mItems = new InvGameItem[8];

    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null) return null;
        if (item.baseItem == null)
        {
            Debug.LogWarning("Can't resolve the item of " + item);
            return item;
        }
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        return slot == InvBaseItem.Slot.None ? null : mItems[(int)slot];
    }

    // Puts the item in the slot (null empties it) and returns the one it held; an item of another slot is handed back.
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvBaseItem baseItem = item != null ? item.baseItem : null;
        if (slot == InvBaseItem.Slot.None || (baseItem != null && baseItem.slot != slot)) return item;
        InvGameItem prev = mItems[(int)slot];
        mItems[(int)slot] = item;
        // InvAttachmentPoint is the game's own script, which this assembly cannot name: reached by reflection.
        foreach (MonoBehaviour point in GetComponentsInChildren<MonoBehaviour>())
        {
            Type type = point.GetType();
            if (type.Name == "InvAttachmentPoint" && (InvBaseItem.Slot)type.GetField("slot").GetValue(point) == slot)
                type.GetMethod("Attach").Invoke(point, new object[] { baseItem != null ? baseItem.attachment : null });
        }
        return prev;
    }
}

public abstract class UIItemSlot : MonoBehaviour
{
    static InvGameItem mHeld;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    // A click picks the slot's item up, or puts the held one down and takes what was there.
    void OnClick()
    {
        if (mHeld != null) mHeld = Replace(mHeld);
        else if (observedItem != null) mHeld = Replace(null);
    }
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    List<InvGameItem> mItems = new List<InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
    }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount) return item;
        while (mItems.Count <= slot) mItems.Add(null);
        InvGameItem prev = mItems[slot];
        mItems[slot] = item;
        return prev;
    }
}
