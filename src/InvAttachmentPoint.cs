using UnityEngine;

/// <summary>
/// This script should be attached to an empty child game object to which items get attached to.
/// For example a character with a sword would have an empty child object named "Attachment". This script
/// would then be attached to it. It's used by the InvEquipment script.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the bone via the store.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Re-attaching the same prefab returns the existing child, so repeated calls do not
		// recreate it; passing null removes the current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Clear the current child object
			if (mChild != null) Destroy(mChild);

			// Add the new child object
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform c = mChild.transform;
				// Local transform is reset after parenting so the item sits exactly on the
				// attachment point whatever its prefab offset.
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
