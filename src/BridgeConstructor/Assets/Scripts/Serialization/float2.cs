using ProtoBuf;
using UnityEngine;

/// <summary>
/// 2D position as it is stored in the bridge files
/// </summary>
[ProtoContract]
public struct float2
{
    [ProtoMember(1)]
    public float x;
    [ProtoMember(2)]
    public float y;

    public static explicit operator float2(Vector2 v)
    {
        float2 f;
        f.x = v.x;
        f.y = v.y;
        return f;
    }

    public static implicit operator Vector2(float2 f)
    {
        return new Vector2(f.x, f.y);
    }
}
