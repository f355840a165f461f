/*
 * Spaces a fixed number of coin or star positions evenly along the curve of the SplineController
 * on the same object. The spacing is by curve parameter, not by distance. GetCoinPos returns each
 * position at runtime. In the editor, OnDrawGizmos previews the same positions as spheres colored
 * by bonus type.
 */
using UnityEngine;

/// <summary>
/// 金币路线
/// </summary>
[RequireComponent(typeof(SplineController))]
public class CoinPath : MonoBehaviour
{
    /// <summary>
    /// 金币
    /// </summary>
    public const string CoinName = "Road/Utils/Xiaojinbi";

    /// <summary>
    /// 星星
    /// </summary>
    public const string StarName = "Road/Utils/xiaoxingxing";

    /// <summary>
    /// 雷达距离
    /// </summary>
    public const float m_detectiveDistance = 20;

    public BonusType m_bonusType;

    public SplineController m_splineController;

    public int m_coinNum = 5;

    public float m_coinRadius = 1;




    /// <summary>
    /// Splits the parameter range into m_coinNum + 1 equal steps and skips both ends: with 5 coins,
    /// index 0 sits at t = 1/6 and index 4 at t = 5/6.
    /// </summary>
    public Vector3 GetCoinPos(int index)
    {
        float t = 1f / (m_coinNum + 1);
        return m_splineController.getPoint(t * (index + 1));
    }


    void OnDrawGizmos()
    {
        if(Application.isPlaying)
            return;

        if (m_splineController == null)
            m_splineController = GetComponent<SplineController>();

        // The preview needs at least two control transforms, and a single null one stops it.
        if(m_splineController.mTransforms == null || m_splineController.mTransforms.Length < 2)
            return;

        for (int i = 0; i < m_splineController.mTransforms.Length; i++) 
        {
            if(m_splineController.mTransforms[i] == null)
                return;
        }



        m_splineController.Setup(false);

        float interveal = 1f / (m_coinNum + 1);

        for (int i = 0; i < m_coinNum; i++)
        {
            float t = interveal * (i + 1);
            Vector3 temp = m_splineController.getPoint( t);
            // Any other bonus type keeps whatever gizmo color was last set.
            if (m_bonusType == BonusType.Gold)
                Gizmos.color = Color.yellow;
            else if (m_bonusType == BonusType.Star)
                Gizmos.color = Color.red;
            Gizmos.DrawSphere(temp, m_coinRadius);
        }
    }

}
