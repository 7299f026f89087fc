using UnityEngine;

/// <summary>
/// An int kept on a component. GetNativeEx gives the value as kept under its Ex key, which
/// SaveGame checks on load; rad is a constant, so Ex keys saved in one run check in the next.
/// </summary>
public class _Int : MonoBehaviour {
	public static int rad = 7919;
	public static bool Hack;
	int value;

	public void Set(int v)
	{
		value = v;
	}

	public int Get()
	{
		return value;
	}

	public void Add(int v)
	{
		value += v;
	}

	public int GetNativeEx()
	{
		return value + rad;
	}
}
