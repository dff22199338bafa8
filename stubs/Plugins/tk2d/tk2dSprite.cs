// Stand-in for 2D Toolkit's sprites and sprite collections (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dTiledSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sprite of a collection, known by its name.
/// </summary>
public class tk2dSpriteDefinition
{
	public string name = string.Empty;
}

/// <summary>
/// A set of named sprites. The art is blank, so the collection holds every sprite asked of it:
/// a name it does not know yet is added as a new sprite with the next id.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	private readonly List<tk2dSpriteDefinition> m_Definitions = new List<tk2dSpriteDefinition>();

	public int GetSpriteIdByName(string _name)
	{
		string name = _name ?? string.Empty;
		int id = m_Definitions.FindIndex(_definition => _definition.name == name);
		if (id < 0)
		{
			id = m_Definitions.Count;
			m_Definitions.Add(new tk2dSpriteDefinition { name = name });
		}
		return id;
	}

	/// <summary>The sprite with _id; an id with no sprite yet reads as an unnamed blank one.</summary>
	internal tk2dSpriteDefinition GetDefinition(int _id)
	{
		return _id >= 0 && _id < m_Definitions.Count ? m_Definitions[_id] : new tk2dSpriteDefinition();
	}
}

/// <summary>
/// A sprite drawn from a collection by its Renderer: it holds its collection, sprite id, colour
/// and its own scale (applied on top of the transform's).
/// </summary>
[RequireComponent(typeof(Renderer))]
public abstract class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		LowerLeft,
		LowerCenter,
		LowerRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		UpperLeft,
		UpperCenter,
		UpperRight
	}

	[SerializeField]
	private tk2dSpriteCollectionData collection;

	[SerializeField]
	protected Color _color = Color.white;

	[SerializeField]
	protected Vector3 _scale = Vector3.one;

	[SerializeField]
	protected int _spriteId;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	/// <summary>The sprite shown, or null when the sprite has no collection.</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection != null ? collection.GetDefinition(_spriteId) : null; }
	}

	/// <summary>Shows the sprite named _spriteName of the current collection.</summary>
	public bool SetSprite(string _spriteName)
	{
		return SetSprite(collection, _spriteName);
	}

	/// <summary>Switches to _collection and shows its sprite named _spriteName.</summary>
	public bool SetSprite(tk2dSpriteCollectionData _collection, string _spriteName)
	{
		if (_collection == null)
		{
			Debug.LogError("SetSprite - no sprite collection to find " + _spriteName + " in, on " + name);
			return false;
		}
		SetSprite(_collection, _collection.GetSpriteIdByName(_spriteName));
		return true;
	}

	internal void SetSprite(tk2dSpriteCollectionData _collection, int _spriteId)
	{
		collection = _collection;
		this._spriteId = _spriteId;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>
/// A sprite stretched to its dimensions with fixed borders.
/// </summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField]
	private Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}

/// <summary>
/// A sprite repeated over its dimensions.
/// </summary>
public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField]
	private Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}
