// Stand-in for 2D Toolkit sprites: tk2dBaseSprite, tk2dSprite, tk2dTiledSprite and the sprite
// collection they draw from (tk2dSpriteCollectionData, tk2dSpriteDefinition). Nothing is drawn; a
// sprite keeps which sprite of its collection it shows, its colour and its scale.
using System;
using UnityEngine;

/// <summary>One sprite of a collection (only its name matters here).</summary>
[Serializable]
public class tk2dSpriteDefinition
{
	public string name = "";
	public bool Valid { get { return !string.IsNullOrEmpty(name); } }
}

/// <summary>A sprite collection: the sprites it holds, by id (index) and name. Prefab:
/// "collection": {"spriteDefinitions": [{"name": "ship01"}, {"name": "bullet01"}, ...]} inline, or a
/// reference "@path" to a tk2dSpriteCollectionData component in the same prefab.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public string spriteCollectionName = "";

	/// <summary>The id of the sprite with this name, or defaultValue.</summary>
	public int GetSpriteIdByName(string name, int defaultValue)
	{
		if (spriteDefinitions != null && !string.IsNullOrEmpty(name))
			for (int i = 0; i < spriteDefinitions.Length; i++)
				if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return defaultValue;
	}
	public bool IsValidSpriteId(int id) { return spriteDefinitions != null && id >= 0 && id < spriteDefinitions.Length && spriteDefinitions[id] != null && spriteDefinitions[id].Valid; }
}

/// <summary>A sprite showing spriteId of its collection. SetSprite(name) switches to the sprite of that
/// name and returns true, or logs an error and returns false (keeping the old sprite) when the
/// collection has none. Prefab fields: collection, _spriteId, _color, _scale (or the properties
/// "color", "scale", "spriteId").</summary>
public abstract class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = new Vector3(1f, 1f, 1f);
	[SerializeField] protected int _spriteId = 0;

	public Color color { get { return _color; } set { if (value != _color) { _color = value; Build(); } } }
	public Vector3 scale { get { return _scale; } set { if (value != _scale) { _scale = value; Build(); } } }
	public int spriteId
	{
		set
		{
			if (value == _spriteId) return;
			if (collection != null && !collection.IsValidSpriteId(value))
			{
				Debug.LogError("tk2dSprite " + name + ": no sprite " + value + " in collection " + collection.spriteCollectionName);
				return;
			}
			_spriteId = value;
			Build();
		}
	}
	/// <summary>The definition shown now, or null without a collection.</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection != null && collection.IsValidSpriteId(_spriteId) ? collection.spriteDefinitions[_spriteId] : null; }
	}

	/// <summary>The name of the sprite shown now, or null (a reading aid for the host's display;
	/// tk2d itself offers it as CurrentSprite.name).</summary>
	public string CurrentSpriteName { get { tk2dSpriteDefinition d = CurrentSprite; return d == null ? null : d.name; } }

	public bool SetSprite(string spriteName)
	{
		int id = collection == null ? -1 : collection.GetSpriteIdByName(spriteName, -1);
		if (id == -1)
		{
			Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName + " (" + name + ")");
			return false;
		}
		SetSprite(id);
		return true;
	}
	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		if (newCollection != null && !newCollection.IsValidSpriteId(newSpriteId))
		{
			Debug.LogError("tk2dSprite " + name + ": no sprite " + newSpriteId + " in collection " + newCollection.spriteCollectionName);
			return;
		}
		bool changed = newCollection != collection || newSpriteId != _spriteId;
		collection = newCollection;
		_spriteId = newSpriteId;
		if (changed) Build();
	}
	/// <summary>Rebuilds the sprite's geometry from its sprite, colour and scale (there is no mesh
	/// here, so it does nothing).</summary>
	public virtual void Build() { }
}

public class tk2dSprite : tk2dBaseSprite { }

/// <summary>A sprite repeated over dimensions (in pixels). Prefab field: _dimensions (or "dimensions").</summary>
public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);
	public Vector2 dimensions { get { return _dimensions; } set { if (value != _dimensions) { _dimensions = value; Build(); } } }
}
