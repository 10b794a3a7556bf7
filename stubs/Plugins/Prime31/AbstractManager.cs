// Stand-in for Prime31's plug-in base (Prime31.AbstractManager): the component that a native plug-in's event manager derives from; nothing native here.
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
	}
}
