// Stand-in for NGUI 2.x widgets and containers: UIWidget, UILabel, UISprite, UIAtlas, UIPanel, UIAnchor.
// Nothing is drawn; each keeps the state a screen would show. Prefab JSON sets the properties by
// their NGUI names ("text", "spriteName", "atlas", "color", "alpha", "fillAmount", "type"),
// which land in the [SerializeField] fields NGUI itself serializes (mText, mSpriteName, ...), so
// Instantiate copies them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of every NGUI widget: a colour (with alpha).</summary>
public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }
	/// <summary>The colour's alpha; setting it keeps r, g, b.</summary>
	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }

	/// <summary>Rounds the position to whole pixels (NGUI's base behaviour).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

/// <summary>A text widget. The text may hold NGUI colour tags such as [50e4ff].</summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

/// <summary>A sprite from an atlas: name, atlas, type and (for Filled sprites) fill amount.</summary>
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] Type mType = Type.Simple;
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}
	public Type type { get { return mType; } set { mType = value; } }
	/// <summary>0..1 (clamped), the visible part of a Filled sprite.</summary>
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	/// <summary>The atlas entry for spriteName, or null.</summary>
	public UIAtlas.Sprite GetAtlasSprite() { return mAtlas == null ? null : mAtlas.GetSprite(mSpriteName); }

	/// <summary>Scales a Simple or Filled sprite to its size in the atlas (the atlas entry's outer rect,
	/// in pixels); nothing happens when the atlas does not know the sprite or gives it no size.</summary>
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = GetAtlasSprite();
		if (sp == null) return;
		if ((mType == Type.Simple || mType == Type.Filled) && sp.outer.width > 0 && sp.outer.height > 0)
		{
			Vector3 s = transform.localScale;
			float px = mAtlas.pixelSize;
			transform.localScale = new Vector3(Mathf.RoundToInt(sp.outer.width * px) * Mathf.Sign(s.x), Mathf.RoundToInt(sp.outer.height * px) * Mathf.Sign(s.y), 1f);
		}
		base.MakePixelPerfect();
	}
}

/// <summary>An atlas: the list of sprites it holds (prefab field "sprites": [{"name": "cn_btn",
/// "outer": [x, y, w, h]}, ...]; "outer" is optional and only used by MakePixelPerfect).</summary>
public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name = "";
		/// <summary>Size in the atlas texture (pixels); zero when the prefab gives none.</summary>
		public Rect outer;
	}

	[SerializeField] List<Sprite> sprites = new List<Sprite>();
	[SerializeField] float mPixelSize = 1f;

	public float pixelSize { get { return mPixelSize; } }

	/// <summary>The sprite with this name, or null when the atlas has none.</summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in sprites)
			if (s != null && !string.IsNullOrEmpty(s.name) && s.name == name) return s;
		return null;
	}
}

/// <summary>A panel: the container that draws the widgets below it. Keeps an alpha.</summary>
public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	/// <summary>Rebuilds the draw calls in NGUI; nothing is drawn here.</summary>
	public void Refresh() { }
}

/// <summary>Anchors an object to a side of the screen. The stand-in keeps the prefab's placement (it
/// has no screen layout to follow); the game only switches it off so that it can move the panel.</summary>
public class UIAnchor : MonoBehaviour
{
}
