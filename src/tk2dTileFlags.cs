using System;
/// <summary>
/// Tile flags - used to transform tiles (like a textured quad) in the 8 possible directions.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
    /// <summary>
    /// The flags sit in bits 24 to 26 (FlipX is 0x1000000), so bits 0 to 23 are unused here.
    /// </summary>
    None = 0,
    /// <summary>
    /// Flip in the X axis
    /// </summary>
    FlipX = 1 << 24,
    /// <summary>
    /// Flip in the Y axis
    /// </summary>
    FlipY = 1 << 25,
    /// <summary>
    /// Rotate 90 degrees clockwise
    /// </summary>
    Rot90 = 1 << 26,
}
