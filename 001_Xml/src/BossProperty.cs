/*
 * One boss row of data/Boss, loaded by BossDataMgr. maxHp and damage are indexed by the boss level.
 */
public class BossProperty
{
	public int bossType;					//BossType
	public string bossName;					//名字，也是名字图片
	public float[] maxHp;					//每个boss等级的血量
	public float[] damage;					//每个boss等级的附加伤害
}
