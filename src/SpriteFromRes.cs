using UnityEngine;

/// <summary>
/// A sliced sprite showing a texture from the resources; it takes the texture's size. There is no
/// art: the size is the texture's as the prefab gives it.
/// </summary>
public class SpriteFromRes : MonoBehaviour
{
    [SerializeField]
    private tk2dSlicedSprite sprite;

    [SerializeField]
    private Vector2 textureSize;

    public tk2dSlicedSprite Sprite
    {
        get { return sprite; }
    }

    /// <summary>
    /// Gives the sprite the texture's size; evenly adjusted, the sprite's x goes to an even number
    /// of pixels so that its halves fall on whole pixels.
    /// </summary>
    public void SetTextureDimensions(bool shouldEvenlyAdjustPosX)
    {
        sprite.dimensions = textureSize;
        if (shouldEvenlyAdjustPosX)
        {
            Vector3 position = sprite.transform.localPosition;
            position.x = Mathf.RoundToInt(position.x / 2f) * 2f;
            sprite.transform.localPosition = position;
        }
    }
}
