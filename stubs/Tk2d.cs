// Stand-in for 2D Toolkit (not its code): the sprite and the text mesh that src/ uses.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour {
	string committed;
	public string text = "";

	// Shows the text; a player sees a change.
	public void Commit() {
		if (text != committed)
			Engine.Log(this, text);
		committed = text;
	}
}
