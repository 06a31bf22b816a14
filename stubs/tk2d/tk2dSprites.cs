// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite) and their sprite
// collection: no art and nothing drawn; the sprite name and collection set, the colour, scale and a
// sliced sprite's dimensions can be read back.
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] private tk2dSpriteCollectionData _collection;
    [SerializeField] private string _spriteName = string.Empty;
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = Vector3.one;

    public tk2dSpriteCollectionData Collection
    {
        get { return _collection; }
    }

    /// <summary>The name of the sprite shown.</summary>
    public string SpriteName
    {
        get { return _spriteName; }
    }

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

    public bool SetSprite(string spriteName)
    {
        _spriteName = spriteName;
        return true;
    }

    public bool SetSprite(tk2dSpriteCollectionData collection, string spriteName)
    {
        _collection = collection;
        return SetSprite(spriteName);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _dimensions;

    /// <summary>Width and height in pixels.</summary>
    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}
