/*
 * Loads a sprite by resource path, giving null when none is found.
 */
using UnityEngine;

public static class UITools
{
	public static Sprite LoadSprite (string path)
	{
		return Resources.Load<Sprite> (path);
	}
}
