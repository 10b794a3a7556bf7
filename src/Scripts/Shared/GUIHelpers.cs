using UnityEngine;

public static class GUIHelpers
{
    /// <summary>
    /// The touch's position in GUI coordinates (y runs down from the top of the screen).
    /// </summary>
    public static Vector2 GetGUIPosition(Touch touch)
    {
        return new Vector2(touch.position.x, Screen.height - touch.position.y);
    }

    /// <summary>
    /// The touch's movement scaled to this frame's time, as the touch's own delta time may differ.
    /// </summary>
    public static Vector2 FixedTouchDelta(Touch touch)
    {
        if(touch.deltaTime <= 0f)
        {
            return touch.deltaPosition;
        }
        return touch.deltaPosition * (Time.deltaTime / touch.deltaTime);
    }
}
