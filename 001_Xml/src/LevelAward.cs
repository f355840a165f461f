/*
 * One chest reward of data/LevelAward, drawn by LevelAwardDataMgr.
 */
public class LevelAward
{
	public int itemId;						//物品Id
	public int awardCount;					//奖励数量
}
