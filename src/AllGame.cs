using UnityEngine;

/// <summary>
/// Holds what every screen shares: the font of the labels.
/// </summary>
public class AllGame : MonoBehaviour {
	public static AllGame current;
	public Font f;

	void Awake()
	{
		current = this;
	}
}
