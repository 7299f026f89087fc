// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): the screen shows the text as last committed.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
	public Color color, color2;
	/// <summary>The text as last committed, which is what the screen shows.</summary>
	public string committed;

	public void Commit() {
		committed = text;
	}
}
