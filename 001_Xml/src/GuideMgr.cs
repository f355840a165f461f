/*
 * The tutorial dialogs. A dialog is a list of lines shown one at a time as messages; while it runs
 * the game may be paused and the pause button locked (_disControl). SetNextTalk (the tap on the
 * dialog) shows the next line, and after the last one the game goes on. ShowGuideWithIndex takes
 * the lines of guideTalks[index] ("|" between lines). CurStageGuideComplet closes the dialog and
 * counts the finished stage (saved as "guideStage").
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideMgr : Singleton<GuideMgr>
{
	public string[] guideTalks = new string[0];

	public bool _disControl;

	List<string> curTalks;
	int curTalkIndex;
	bool isPauseGame;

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
		_disControl = false;
	}

	public void ShowGuideWithTalks(List<string> talks, string panelName, string btnName, bool ispause, bool discontrol)
	{
		if (talks == null || talks.Count == 0)
		{
			return;
		}
		curTalks = talks;
		curTalkIndex = 0;
		isPauseGame = ispause;
		_disControl = discontrol;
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
