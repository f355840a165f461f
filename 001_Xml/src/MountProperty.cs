/*
 * One mount row of data/Mount, loaded by MountDataMgr. Per-grade arrays are indexed by grade - 1.
 */
public class MountProperty : BaseProperty
{
	public string mountName;				//名字图片
	public float[] maxHp;					//每级血量
	public float[] scoreAddition;			//每级分数加成
	public float[] coinAddition;			//每级金币加成
	public float energy;					//召唤所需能量（秒）
}
