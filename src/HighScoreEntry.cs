/*
 * Plain pair of a time and a score.
 */
using UnityEngine;

public class HighScoreEntry
{
	public float time;
	public int score;
}
