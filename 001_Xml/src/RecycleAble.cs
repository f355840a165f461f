using UnityEngine;

/// <summary>
/// Recycle able.
/// 可回收的
/// </summary>
public abstract class RecycleAble : MonoBehaviour
{
    public bool IsLogic;
    public string resPath;
    public int m_NeedInitNum = 1;
    public RecyType m_recyType;
    public string Path
    {
        get
        {
            return resPath;
        }
    }
    /// <summary>
    /// Active this instance.
    /// 如果激活
    /// </summary>
    public abstract void Active();
    /// <summary>
    /// Recycles the self.
    /// 回收自己
    /// </summary>
    public abstract void RecycleSelf();
    /// <summary>
    /// Resets the data.
    /// 重置数据
    /// </summary>
    public abstract void ResetData();
}
