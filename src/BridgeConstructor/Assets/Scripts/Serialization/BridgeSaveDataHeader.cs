using ProtoBuf;

/// <summary>
/// Header written in front of a saved bridge; a file without a valid header is refused
/// </summary>
[ProtoContract]
public class BridgeSaveDataHeader
{
    private const int VALID_ID = 0x42524447;

    [ProtoMember(1)]
    private int _id;

    public bool IsValid
    {
        get { return _id == VALID_ID; }
    }

    public void SetValid()
    {
        _id = VALID_ID;
    }
}
