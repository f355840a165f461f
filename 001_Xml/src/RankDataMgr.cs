using UnityEngine;

public enum RankUpgradType //等级信息
{
    VipRewardRank=1,
    RewardVipRank=10,
    LevelUpVip=11,
    UpVipLevelUp=100
}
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
    }
    public bool GetIsFinalRank()
    {
        return curRankLevel == 6;
    }
#endregion
}
