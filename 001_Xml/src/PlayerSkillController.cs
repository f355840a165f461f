/*
 * Base for player skill objects, holding tunable damage settings and an OnEnable hook that
 * subclasses extend.
 */
using UnityEngine;
public class PlayerSkillController : MonoBehaviour
{
    public GameObject skillEffect;
    public bool isDamageToBoss = true;
    public int damage = 10;
    public int severalTimesOfToBossDamage = 3;
    public float damageIntervalTime = 1.0f;

    virtual public void OnEnable()
    {
    }
}
