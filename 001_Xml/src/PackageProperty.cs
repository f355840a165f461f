/*
 * One package row of data/Package, loaded by PackageDataMgr: the item ids of the mount, pet and
 * wing it holds (-1 = none).
 */
public class PackageProperty : BaseProperty
{
	public int mountId;						//坐骑物品Id
	public int petId;						//宠物物品Id
	public int wingId;						//翅膀物品Id
}
