/*
 * Common base of the item records that the data managers load: the item id in LItemManager.
 */
public class BaseProperty
{
	public int itemId;						//物品Id
}
