using System;

public partial class BridgeLinkCounter
{
    /// <summary>
    /// Puts the count of every link type at 0
    /// </summary>
    public void SetZero()
    {
        foreach (BridgeLinkType type in Enum.GetValues(typeof(BridgeLinkType)))
        {
            this[type] = 0;
        }
    }
}
