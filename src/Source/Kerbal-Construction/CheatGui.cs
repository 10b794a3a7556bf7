using UnityEngine;

namespace TordeRel.CheatGui
{
	/// <summary>
	/// The cheat GUI, shown while enabled (BridgeConstructorOnLongPressOrGestureToggler toggles it).
	/// </summary>
	[AddComponentMenu("TordeRel/CheatGui")]
	public class CheatGui : MonoBehaviour
	{
		void OnEnable()
		{
			_SetShowGui(true);
		}

		void OnDisable()
		{
			_SetShowGui(false);
		}

		private void _SetShowGui(bool showGui)
		{
			if(SingletonMonoBehaviour<Cheat>.DoesInstanceExist())
			{
				SingletonMonoBehaviour<Cheat>.Instance.showGui = showGui;
				Debug.Log("CheatGui: " + (showGui ? "shown" : "hidden"));
			}
		}
	}
}
