/*
 * Serializable array of character hint records, one entry per character.
 */
using UnityEngine;

[System.Serializable]
public class LevelHints {

	[Header("Total Characters in level")]
	public CharaterHint[] characters;
}
