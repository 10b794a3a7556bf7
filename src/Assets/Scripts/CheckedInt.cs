using ProtoBuf;

/// <summary>
/// An int kept in the profile together with a check value, so that a value edited in the file is noticed
/// </summary>
[ProtoContract]
public class CheckedInt {
	private const int CHECK_FACTOR = 0x2F6B4A3D;
	
	[ProtoMember(1)]
	private int _value;
	[ProtoMember(2)]
	private int _check;
	
	/// <returns>false if the stored value does not match its check value (value is left unchanged then)</returns>
	public bool Get(ref int value) {
		if (_check != _Check(_value)) {
			return false;
		}
		value = _value;
		return true;
	}
	
	public void Set(int value) {
		_value = value;
		_check = _Check(value);
	}
	
	private static int _Check(int value) {
		return unchecked(value * CHECK_FACTOR);
	}
}
