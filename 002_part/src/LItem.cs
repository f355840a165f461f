/*
 * One entry of the inventory: an item id with its count and grade, and the table values name,
 * spriteName (icon) and tag ("Fragment" marks a fragment). Also used as an "item x count" price.
 */

/// <summary>
/// 物品
/// </summary>
public class LItem
{
    public int itemId;
    public int Count;
    public int level = 1;   //等级
    public string name = "";
    public string spriteName = "";
    public string tag = "";
}
