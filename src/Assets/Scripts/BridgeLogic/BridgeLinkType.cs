/// <summary>
/// Material of a bridge link (saved as a number in the bridge files, so keep the order)
/// </summary>
public enum BridgeLinkType
{
    None,
    Wood,
    Steel,
    Cable,
    Concrete
}
