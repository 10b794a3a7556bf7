using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// A saved bridge: all of its links
/// </summary>
[ProtoContract]
public class BridgeSaveData
{
    [ProtoMember(1)]
    public List<BridgeLinkSaveData> Links = new List<BridgeLinkSaveData>();
}
