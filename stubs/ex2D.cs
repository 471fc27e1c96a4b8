// Stand-in for the ex2D sprite plug-in: a sprite shows one frame of an atlas, a sprite font shows a text.
using UnityEngine;

public sealed class exAtlas : Object
{
	public exAtlas(string name) { this.name = name; }
}

public sealed class exSprite : Behaviour
{
	public exAtlas atlas;
	public int index;

	public void SetSprite(exAtlas atlas, int index, bool keepSize)
	{
		this.atlas = atlas;
		this.index = index;
	}
}

public sealed class exSpriteFont : Behaviour
{
	public string text;
}
