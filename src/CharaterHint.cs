/*
 * Serializable record pairing two hint strings with a character's sprite.
 */
using UnityEngine;

[System.Serializable]
public class CharaterHint {

	[Header("Charater Hints")]
	public string Hint1;
	public string Hint2;
	public Sprite characterImage;
}
