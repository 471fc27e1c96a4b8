/*
 * Shows atlas sprite number level once the saved "level" value reaches it, and sprite 0 otherwise;
 * for example, a saved 3 leaves level 4 at sprite 0.
 */
using UnityEngine;

public class SpriteLevelControl : MonoBehaviour
{
	private exSprite sprite;
	private int levelLast;
	public int level;
	public exAtlas atlas;

	public void Start () 
	{
		sprite = (exSprite)GetComponent(typeof(exSprite));
		levelLast = PlayerPrefs.GetInt("level", 1);
	}
	
	public void Update () 
	{
		if(levelLast > level || levelLast == level)
			sprite.SetSprite(atlas, level, false);
		else
			sprite.SetSprite(atlas, 0, false);
	}
}
