/*
 * Holds one collectible sheep kind's catalogue entry and its collection state.
 */
using UnityEngine;

public class SheepData
{
	public SheepCollection		Collected;
	public string				Name;
	public string				Explanation;
	public int					Star;
	public string				SpriteName;
	public float				SheepAppearInterval; //ひつじの出現間隔（秒）
}
