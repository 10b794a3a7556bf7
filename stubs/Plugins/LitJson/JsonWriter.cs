// Stand-in for LitJson's JsonWriter (the rest of LitJson's types the game holds itself): the game names the type only, in its LitJson interfaces and delegates.
namespace LitJson
{
	public class JsonWriter
	{
	}
}
