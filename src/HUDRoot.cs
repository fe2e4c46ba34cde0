using UnityEngine;

/// <summary>
/// Simple script that saves the HUD root.
/// </summary>

[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot : MonoBehaviour
{
	static public GameObject go;

	/// <summary>
	/// Set in Awake so participants reading it in Start find it already assigned.
	/// </summary>
	void Awake () { go = gameObject; }
}
