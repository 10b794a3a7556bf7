using ProtoBuf;
using UnityEngine;

/// <summary>
/// One link of a saved bridge: its material and the grid positions of its joints
/// </summary>
[ProtoContract]
public class BridgeLinkSaveData
{
    [ProtoMember(1)]
    public BridgeLinkType linkType;
    [ProtoMember(2)]
    public float2 posFrom;
    [ProtoMember(3)]
    public float2 posTo;

    public BridgeLinkSaveData()
    {
    }

    public BridgeLinkSaveData(BridgeLinkType type, Vector2 from, Vector2 to)
    {
        linkType = type;
        posFrom = (float2)from;
        posTo = (float2)to;
    }
}
