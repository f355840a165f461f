/*
 * The tutorial dialogs. A dialog is a list of lines shown one at a time as messages; while it runs
 * the game may be paused and the pause button locked (_disControl). SetNextTalk (the tap on the
 * dialog) shows the next line, and after the last one the game goes on. ShowGuideWithIndex takes
 * the lines of guideTalks[index] ("|" between lines). CurStageGuideComplet closes the dialog and
 * counts the finished stage (saved as "guideStage").
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideMgr : Singleton<GuideMgr>
{
	//0、1：两个教学关；2~7：第1~6关第一次进入；8：冰霜魔王出场
	public string[] guideTalks =
	{
		"欢迎来到训练关！|点击跳跃按钮跳起，在空中再点一次可以二段跳|点击攻击按钮可以消灭前方的怪物",
		"攻击可以击碎挡路的箱子|掉进坑洞会受伤，记得及时跳过去|技能按钮出现后，点击它释放英雄技能",
		"跑到终点就能过关|路上的金币和道具不要错过",
		"怪物挡路时点击攻击按钮消灭它|连续击杀可以获得连杀奖励",
		"小心从天而降的机器人|看准时机提前攻击",
		"踩上弹簧可以弹到高处|抓住绳子可以荡过断崖",
		"首领就要出现了！|躲开它的攻击，击败它就能过关",
		"欢迎来到新的区域|这里的怪物更多，注意你的血量",
		"冰霜魔王出现了！|跳过它放出的冰块，或者用攻击击碎冰块|打败它以后它还会变身，千万不要大意",
	};

	public bool _disControl;

	List<string> curTalks;
	int curTalkIndex;
	bool isPauseGame;
	Button talkBtn;

	void Awake()
	{
		//对话的点击：只在对话显示时可点
		talkBtn = gameObject.AddComponent<Button>();
		talkBtn.onClick.AddListener(SetNextTalk);
		talkBtn.enabled = false;
	}

	public void ShowGuideWithIndex(int index)
	{
		if (index < 0 || index >= guideTalks.Length || string.IsNullOrEmpty(guideTalks[index]))
		{
			return;
		}
		ShowGuideWithTalks(new List<string>(guideTalks[index].Split('|')), string.Empty, string.Empty, true, true);
	}

	//战斗界面打开时：上一场的对话不再锁定操作
	public void ShowFightGuide(GameObject fightpanel)
	{
		curTalks = null;
		talkBtn.enabled = false;
		_disControl = false;
	}

	public void ShowGuideWithTalks(List<string> talks, string panelName, string btnName, bool ispause, bool discontrol)
	{
		if (talks == null || talks.Count == 0)
		{
			return;
		}
		//对话显示在战斗界面上：点击界面说下一句
		if (FightUIPanelMgr.instance != null)
		{
			transform.SetParent(FightUIPanelMgr.instance.transform);
		}
		curTalks = talks;
		curTalkIndex = 0;
		isPauseGame = ispause;
		_disControl = discontrol;
		talkBtn.enabled = true;
		if (isPauseGame)
		{
			Time.timeScale = 0;
		}
		if (!string.IsNullOrEmpty(panelName) || !string.IsNullOrEmpty(btnName))
		{
			Debug.Log("Guide: " + panelName + "/" + btnName);
		}
		MessageController.SetShowMessage(curTalks[0], Color.white, "bottom");
	}

	//点击对话：下一句，说完后继续游戏
	public void SetNextTalk()
	{
		if (curTalks == null)
		{
			return;
		}
		curTalkIndex++;
		if (curTalkIndex < curTalks.Count)
		{
			MessageController.SetShowMessage(curTalks[curTalkIndex], Color.white, "bottom");
		}
		else
		{
			SetCloseTalk();
		}
	}

	void SetCloseTalk()
	{
		curTalks = null;
		talkBtn.enabled = false;
		_disControl = false;
		if (isPauseGame)
		{
			isPauseGame = false;
			Time.timeScale = 1;
		}
	}

	public void CurStageGuideComplet()
	{
		SetCloseTalk();
		LPlayerUtils.Save("guideStage", LPlayerUtils.GetInt("guideStage", 0) + 1);
	}
}
