/*
 * Holds the static score of the current race; Clear resets it to zero.
 */
using UnityEngine;

public class OneGameData {
	static public int Score;
	public static void Clear(){
		Score = 0;
	}
}
