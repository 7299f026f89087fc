using UnityEngine;

/// <summary>
/// A pooled text: SetUp places it, colours it by index and commits it, and it hides after time seconds.
/// </summary>
public class TextNew : MonoBehaviour {
	static Color[] colors = { Color.white, Color.yellow };

	public void SetUp(Vector3 pos, string text, int color, int typemove, float time)
	{
		transform.position = pos;
		tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.color = colors[color];
		mesh.Commit();
		Invoke("Hide", time);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
