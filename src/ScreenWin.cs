using UnityEngine;

/// <summary>
/// The win panel, shown in the win state.
/// </summary>
public class ScreenWin : MonoBehaviour {
	public static ScreenWin current;
	public bool _isWin;

	void Awake()
	{
		current = this;
	}
}
