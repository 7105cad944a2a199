/*
 * One results row, with each text paired to the color at the same index.
 */
using UnityEngine;

public class ResultsEntry {
	public string[] Texts;
	public Color[] Colors;
}
