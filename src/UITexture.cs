using UnityEngine;

/// <summary>
/// Simple sprite which uses a texture.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Texture")]
public class UITexture : UIWidget
{
	/// <summary>
	/// Sizes the widget to the texture in pixels. With no texture only the base adjustment runs.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		Texture tex = mainTexture;

		if (tex != null)
		{
			Vector3 scale = cachedTransform.localScale;
			scale.x = tex.width;
			scale.y = tex.height;
			scale.z = 1f;
			cachedTransform.localScale = scale;
		}
		base.MakePixelPerfect();
	}

	/// <summary>
	/// Virtual function called by the UIDrawCall that makes it possible to fill the vertex, index, and uv buffers.
	/// </summary>

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		// One quad spans 0..1 to the right and 0..-1 downward from the pivot, and the transform's
		// scale sets its size. UV (1,1) maps to the top-right vertex.
		verts.Add(new Vector3( 1f, 0f, 0f));
		verts.Add(new Vector3( 1f, -1f, 0f));
		verts.Add(new Vector3( 0f, -1f, 0f));
		verts.Add(new Vector3( 0f, 0f, 0f));
		
		uvs.Add(Vector2.one);
		uvs.Add(new Vector2( 1f, 0f));
		uvs.Add(Vector2.zero);
		uvs.Add(new Vector2(0f, 1f));

		cols.Add(color);
		cols.Add(color);
		cols.Add(color);
		cols.Add(color);
	}
}
