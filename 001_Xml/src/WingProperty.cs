/*
 * One wing row of data/Wing, loaded by WingDataMgr. Per-grade arrays are indexed by grade - 1; the
 * values are multiplied by the grade where they are used.
 */
public class WingProperty : BaseProperty
{
	public string wingName;					//名字图片
	public float[] maxHp;					//每级血量
	public float[] scoreAddition;			//每级分数加成
	public float[] coinAddition;			//每级金币加成
}
