using UnityEngine;

/// <summary>
/// Tools.
/// 工具类
/// </summary>
public class Tools
{
    public static float ScreenWidth = 1280f;
    public static float ScreenHeight = 720f;

    /// <summary>
    /// Pauses the game.
    /// 暂停游戏
    /// </summary>
    public static void PauseGame()
    {
        Time.timeScale = 0.0f;
    }
    /// <summary>
    /// Resumes the game.
    /// 恢复游戏
    /// </summary>
    public static void ResumeGame()
    {
        Time.timeScale = 1.0f;
    }

    //物体切换图层
    public static void ChangeObjectToLayer(ref GameObject obj, string layername)
    {
        Transform[] children = obj.GetComponentsInChildren<Transform>();
        foreach (var t in children)
            t.gameObject.layer = LayerMask.NameToLayer(layername);
    }

    /// <summary>
    /// Changes the child layer.
    /// 改变孩子的层
    /// </summary>
    /// <param name="trans">Trans.</param>
    /// <param name="_layer">Layer.</param>
    public static void ChangeChildLayer(Transform trans, int _layer)
    {
        trans.gameObject.layer = _layer;
        if (trans.childCount != 0)
        {
            foreach (Transform child in trans)
            {
                ChangeChildLayer(child, _layer);
            }
        }
    }

    /// <summary>
    /// Adds to parent.
    /// 添加到父类
    /// </summary>
    /// <param name="_target">_target.</param>
    /// <param name="_parent">_parent.</param>
    /// <param name="position">Position.</param>
    /// <param name="scale">Scale.</param>
    /// <param name="rotation">Rotation.</param>
    public static void addToParent(ref GameObject _target, ref GameObject _parent, Vector3 position, Vector3 scale, Quaternion rotation)
    {
        _target.transform.parent = _parent.transform;
        _target.transform.localPosition = position;
        _target.transform.localScale = scale;
        _target.transform.localRotation = rotation;
    }

}
