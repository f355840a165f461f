/*
 * 给玩家添加的技能1
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Skill effect object: enabling it shows skillEffect, and each physics step hides the whole object
/// while the endless mode is Boss or AwardLevel. SetDelayDamageToBoss hits the current boss
/// severalTimesOfToBossDamage times, damageIntervalTime apart, so the defaults give 10 damage at 0,
/// 1 and 2 seconds.
/// </summary>
public class PlayerSkill1 : PlayerSkillController
{
    public override void OnEnable()
    {
        base.OnEnable();
        GameHelper.SetActiveSafely(skillEffect, true);
    }
    private void FixedUpdate()
    {
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss ||
            GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.AwardLevel)
        {
            GameHelper.SetActiveSafely(this.gameObject, false);
        }
    }

    IEnumerator SetDelayDamageToBoss()
    {
        for (int i = 0; i < severalTimesOfToBossDamage; i++)
        {
            if (GameManager.instance.currentBoss != null)
            {
                GameManager.instance.currentBoss.GetComponent<BaseBossController>().SetReciveDamage(damage);
            }
            yield return new WaitForSeconds(damageIntervalTime);
        }
    }
}
