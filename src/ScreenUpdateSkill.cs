using UnityEngine;

/// <summary>
/// The upgrade panel, shown in the upgrade state; its labels follow the current tab.
/// </summary>
public class ScreenUpdateSkill : MonoBehaviour {
	public static ScreenUpdateSkill current;
	public int _CurrentIndexTabUpdateSkill;

	void Awake()
	{
		current = this;
	}
}
