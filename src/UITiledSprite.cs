using UnityEngine;

/// <summary>
/// Tiled sprite is capable of repeating a texture across its surface, unlike UISlicedSprite.
/// Tiled sprite inherits from sliced sprite in order to allow stretched backgrounds or panels.
/// To set this up:
/// - Create a UIAtlas
/// - Add a sprite to it, marking the sprite's border to be used as the background, if it isn't already
/// - Replace the sprite's texture with a tileable one
/// - Attach UITiledSprite to a GameObject -- this is your tiling script
/// - Specify the atlas and sprite names
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite (Tiled)")]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Rounds position and scale to whole units but keeps the current scale, because tiles fill the
	/// area instead of fitting the sprite's size.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		Vector3 v = cachedTransform.localPosition;
		v.x = Mathf.RoundToInt(v.x);
		v.y = Mathf.RoundToInt(v.y);
		v.z = Mathf.RoundToInt(v.z);
		cachedTransform.localPosition = v;

		Vector3 scale = cachedTransform.localScale;
		scale.x = Mathf.RoundToInt(scale.x);
		scale.y = Mathf.RoundToInt(scale.y);
		scale.z = 1f;
		cachedTransform.localScale = scale;
	}

	/// <summary>
	/// Virtual function called by the UIDrawCall that makes it possible to fill the vertex, index, and uv buffers.
	/// </summary>

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		Texture tex = material.mainTexture;
		if (tex == null) return;

		// mInner is converted to pixels when the atlas stores texture coordinates, so the
		// divisions below give UVs.
		Rect rect = mInner;
		if (atlas.coordinates == UIAtlas.Coordinates.TexCoords)
			rect = NGUIMath.ConvertToPixels(rect, tex.width, tex.height, true);

		Vector2 scale = cachedTransform.localScale;
		// Tile size as a fraction of the widget: a 32-pixel tile on a 128-wide widget gives 0.25,
		// so four tiles per row.
		float tileW = Mathf.Abs(rect.width / scale.x);
		float tileH = Mathf.Abs(rect.height / scale.y);

		// Clamped so the loops below never emit more than about 100 by 100 quads.
		if (tileW < 0.01f || tileH < 0.01f)
		{
			Debug.LogWarning("The tiled sprite (" + NGUITools.GetHierarchy(gameObject) +
				") is too small.\nConsider using a bigger one.");

			tileW = 0.01f;
			tileH = 0.01f;
		}

		// Find the texture coordinates
		Vector2 uvMn = new Vector2(rect.xMin / tex.width, rect.yMin / tex.height);
		Vector2 uvMx = new Vector2(rect.xMax / tex.width, rect.yMax / tex.height);

		// Determine where the UV's end
		Vector2 uvSize = uvMx;

		for (float y = 0f; y < 1f; y += tileH)
		{
			float y0 = y;
			// Reset each row because the last column of the previous row shrank it.
			uvSize.x = uvMx.x;

			// Adjust for the last UV
			float y1 = y + tileH;

			if (y1 > 1f)
			{
				// The last row is cut at 1 and its UV shrinks by the same share. With tile 0.25 at
				// y 0.875, half of the tile's UV height is used.
				uvSize.y = uvMn.y + (uvMx.y - uvMn.y) * (1f - y) / (y1 - y);
				y1 = 1f;
			}

			for (float x = 0f; x < 1f; x += tileW)
			{
				float x0 = x;
				float x1 = x + tileW;

				// Adjust for the last UV
				if (x1 > 1f)
				{
					uvSize.x = uvMn.x + (uvMx.x - uvMn.x) * (1f - x) / (x1 - x);
					x1 = 1f;
				}

				verts.Add(new Vector3(x1, -y0, 0f));
				verts.Add(new Vector3(x1, -y1, 0f));
				verts.Add(new Vector3(x0, -y1, 0f));
				verts.Add(new Vector3(x0, -y0, 0f));

				// V is written as 1 - v, matching the rect's top-down y.
				uvs.Add(new Vector2(uvSize.x, 1f - uvMn.y));
				uvs.Add(new Vector2(uvSize.x, 1f - uvSize.y));
				uvs.Add(new Vector2(uvMn.x, 1f - uvSize.y));
				uvs.Add(new Vector2(uvMn.x, 1f - uvMn.y));

				cols.Add(color);
				cols.Add(color);
				cols.Add(color);
				cols.Add(color);
			}
		}
	}
}
