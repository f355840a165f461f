/*
 * Groups integer arrays under integer keys for a single theme.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadInfo
{
    public int themeID;
    public Dictionary<int, int[]> roadInfoDic = new Dictionary<int, int[]>();
}
