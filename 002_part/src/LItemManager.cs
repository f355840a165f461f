/*
 * The player's inventory. The item table (id, name, icon, tag and the starting count) is read from
 * data/itemConfig; counts and grades are saved through LPlayerUtils under "item_count_{id}" and
 * "item_level_{id}". A change of count sends LItemCountChangeEvent, a change of grade
 * LItemUpgradeEvent, through LGameEventDispatcher. An id missing from the table gets an empty entry,
 * so GetItem never returns null.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 物品管理
/// </summary>
public class LItemManager : MonoBehaviour
{
    private static LItemManager _instance;
    public static LItemManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LItemManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("LItemManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<LItemManager>();
                }
            }
            return _instance;
        }
    }

    private Dictionary<int, LItem> m_items = new Dictionary<int, LItem>();

    void Awake()
    {
        _instance = this;
        TextAsset file = Resources.Load("data/itemConfig", typeof(TextAsset)) as TextAsset;
        XmlSerializer xml = new XmlSerializer(typeof(List<LItem>));
        List<LItem> items = (List<LItem>)xml.Deserialize(new StringReader(file.text));
        for (int i = 0; i < items.Count; i++)
        {
            SetLoadItem(items[i]);
        }
    }

    private LItem SetLoadItem(LItem item)
    {
        item.Count = LPlayerUtils.GetInt("item_count_" + item.itemId, item.Count);
        item.level = LPlayerUtils.GetInt("item_level_" + item.itemId, item.level);
        m_items[item.itemId] = item;
        return item;
    }

    public LItem GetItem(int itemId)
    {
        LItem item = null;
        if (!m_items.TryGetValue(itemId, out item))
        {
            item = new LItem();
            item.itemId = itemId;
            SetLoadItem(item);
        }
        return item;
    }

    /// <summary>
    /// 增加（或减少）物品数量
    /// </summary>
    public void AddItem(int itemId, int count)
    {
        LItem item = GetItem(itemId);
        item.Count += count;
        LPlayerUtils.Save("item_count_" + itemId, item.Count);
        LGameEventDispatcher.dispatchEvent(this, new LItemCountChangeEvent() { itemId = itemId });
    }

    /// <summary>
    /// 设置物品等级
    /// </summary>
    public void UpgradeItem(int itemId, int level)
    {
        LItem item = GetItem(itemId);
        item.level = level;
        LPlayerUtils.Save("item_level_" + itemId, level);
        LGameEventDispatcher.dispatchEvent(this, new LItemUpgradeEvent() { itemId = itemId });
    }

    /// <summary>
    /// 把物品升级到指定等级（已经更高时不变）
    /// </summary>
    public void UpgradeItemTo(int itemId, int level)
    {
        if (GetItem(itemId).level < level)
        {
            UpgradeItem(itemId, level);
        }
    }
}
