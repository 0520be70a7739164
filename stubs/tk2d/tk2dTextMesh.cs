// Replacement for 2D Toolkit's text mesh: the text and colour it shows. Nothing is drawn, so
// Commit has nothing left to do.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	public void Commit() { }
}
