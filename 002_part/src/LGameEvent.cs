/*
 * Events sent through LGameEventDispatcher under their class name: a count change and a grade change
 * of an item in LItemManager.
 */

public class GameEvent
{
}

public class LGameEvent : GameEvent
{
}

/// <summary>
/// 物品数量变化
/// </summary>
public class LItemCountChangeEvent : LGameEvent
{
    public int itemId;
}

/// <summary>
/// 物品升级
/// </summary>
public class LItemUpgradeEvent : LGameEvent
{
    public int itemId;
}
