using UnityEngine;

public static class tk2dExtensions
{
    /// <summary>
    /// Shows the sprite of that name from the sprite's collection.
    /// </summary>
    public static void SetSpriteIdByName(this tk2dSprite sprite, string spriteName)
    {
        sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
    }
}
