/*
 * Boss health bar. On enable it fills to full and shows the boss name and max HP from BossDataMgr.
 * SetRefreshBossHp updates the text and the fill fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHpController : MonoBehaviour {

	public static BossHpController instance;

	public Text bossHpText;

	public Image bossHpSchdule;

    public Image bossImage;

	public Text bossName;

	void Awake () {

        instance = this;
	}

	void OnEnable()
	{
		SetInitBossInfo();
	}

	void SetInitBossInfo()
	{
        bossHpText.text = BossDataMgr.instance.GetBossMaxHp().ToString()  + "/" + BossDataMgr.instance.GetBossMaxHp().ToString();
		bossHpSchdule.fillAmount = 1.0f;

		bossName.text = BossDataMgr.instance.GetBossData().bossName;
		

	}

	public void SetRefreshBossHp(float curhp)
	{
		bossHpText.text = curhp + "/" + BossDataMgr.instance.GetBossMaxHp().ToString();
        // Example: 250 HP with a max of 1000 gives a fill of 0.25.
        bossHpSchdule.fillAmount = curhp / BossDataMgr.instance.GetBossMaxHp();
	}
}
