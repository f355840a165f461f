/*
 * Shows the player skill cooldown on this object's Image fill and a Text counter.
 * SetRefreshPlayerSkillInfo sets the cooldown length per role, shortened when the weapon is at
 * full level. Update counts down only while canCastSkill is false and the fight is still going.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkillCDController : MonoBehaviour
{
    public static PlayerSkillCDController instance;

    public int[] playerSkillCDTime;

    public Text cdText;

    Image cdImage;
    float curPlayerSkillCD;

    public bool canCastSkill = true;

    public float originPlayerSkillCD = 6;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        cdImage = GetComponent<Image>();
        SetRefreshPlayerSkillInfo(GameManager.instance.Player.m_testRoleID);
    }

    private void Update()
    {
        if (!GameManager.instance.Player.m_flags.canCDInSkillState)
        {
            return;
        }


        if (!canCastSkill && !GameManager.instance.Player.m_flags.isWin && GameManager.instance.Player.m_flags.m_hp>0)
        {
            curPlayerSkillCD -= Time.deltaTime;
            cdImage.fillAmount = curPlayerSkillCD / originPlayerSkillCD;
            // Whole seconds are rounded up: with 2.3 s left out of 6, the fill is about 0.38 and
            // the text reads "3".
            cdText.text = ((int)curPlayerSkillCD+1).ToString();

            if (curPlayerSkillCD <= 0)
            {
                curPlayerSkillCD = originPlayerSkillCD;
                canCastSkill = true;
                GameHelper.SetActiveSafely(cdText.gameObject, false);
            }
        }
    }

    //刷新玩家技能信息  包括开始冷却时间  图片  等
    public void SetRefreshPlayerSkillInfo(int playerid)
    {
        originPlayerSkillCD = playerSkillCDTime[playerid];

        if (WeaponDataMgr.instance.GetWeaponIsFullLevel(GameManager.instance.Player.m_testRoleID))
        {
            // Cut to 80% and truncated to whole seconds: 6 becomes 4.8, then 4.
            curPlayerSkillCD = originPlayerSkillCD = (int)(originPlayerSkillCD * 0.8f);
        }
        else
        {
            curPlayerSkillCD = originPlayerSkillCD;
        }

        canCastSkill = true;
        cdImage.fillAmount = 0;
        GameHelper.SetActiveSafely(cdText.gameObject, false);
    }

}
