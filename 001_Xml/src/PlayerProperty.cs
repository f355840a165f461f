/*
 * One hero row of data/Player, loaded by PlayerDataMgr. Per-grade arrays are indexed by grade - 1.
 */
public class PlayerProperty : BaseProperty
{
	public string playerName;				//名字图片
	public float[] maxHp;					//每级血量
	public float[] damage;					//每级对boss的伤害
	public float skillLastTime;				//技能持续时间（秒）
}
