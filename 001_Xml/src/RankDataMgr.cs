/*
 * Stores the player's rank stage, level and experience through LPlayerUtils under fixed keys.
 * Awake copies the stored level and stage into oldRankLevel and oldRankStage, so later code can
 * compare new values against them.
 */
using UnityEngine;

public class RankDataMgr : MonoBehaviour
{ 
    public static RankDataMgr instance;

#region data  asset

    public static int rankStage = 3;

	public int[] rankExp;
	public Sprite[] rankImg;

    public RankUpgradType rankUpgradeType;
    public int oldRankLevel;
    public int oldRankStage;
#region add show

    public int curRankStage
    {
        get
        {
            // When no stage is saved, the value falls back to the static rankStage.
            return LPlayerUtils.GetInt("curRankStage", rankStage);
        }
        set { LPlayerUtils.Save("curRankStage", value); }
    }

	public int curRankLevel
    {
        get {
			return LPlayerUtils.GetInt ("curRankLevel", 0);
		}
        set { LPlayerUtils.Save("curRankLevel", value); }
    }

	public int curRankExp
	{
		get { return LPlayerUtils.GetInt ("curRankExp", 0); }
		set { LPlayerUtils.Save ("curRankExp", value); }
	}
#endregion

#endregion
#region 排位
    void Awake()
    {
        instance = this;
        // These are read before anything else changes them, so they hold the values that were
        // saved when this object woke.
        oldRankLevel = curRankLevel;
        oldRankStage = curRankStage;
    }
    public bool GetIsFinalRank()
    {
        return curRankLevel == 6;
    }
#endregion
}
