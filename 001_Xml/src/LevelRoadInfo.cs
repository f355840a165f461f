/*
 * Pairs a level and its theme with an array of road indices.
 */
using UnityEngine;

public class LevelRoadInfo
{
	public int levelID;
    public int themeID;
	public int[] roadIndexArr;
}
