/*
 * Plain data holders for the skill table: PlayerSkillManager fills one PlayerSkill per hero, with
 * a SkillInfo array for each attack mode indexed by attackI.
 */
using UnityEngine;
//攻击
public class PlayerSkill
{
	public int roleI;
    /// <summary>
    /// Used as the index into PlayerSkillManager's four-slot array.
    /// </summary>
    public int playerI;
	//地面攻击
    public SkillInfo[] groundeAttack;


	//骑兽时攻击
	public SkillInfo[] onAnimalAttackSkill;

	//龙形态的攻击
	public SkillInfo[] dragonAttackSkill;


	//机车普通攻击
	public SkillInfo[] onMotoNormalAttackSkill;
}

public class SkillInfo
{
	public int attackI;//技能表现分类
	/// <summary>
	/// PlayerSkillManager divides the table's milliseconds by 1000, so hitPoint, effectStartTime
	/// and effectTime hold seconds, read in step by the same index.
	/// </summary>
	public float[] hitPoint;//hit动画的时间
	
	public string[] effectAnchor;
	public float[] effectStartTime;//播放特效的时间
    public string[] effectFile;//特效文件名 能播放多个
    public string[] skillEffectFile;
    public float[] effectTime;
	
	public float damageDistance;
}

/// <summary>
/// 普通攻击信息
/// </summary>
public class MotoShootNormalInfo
{
	public float[] hitPoint;
	public string[] effectAnchor;
	public float effectStartTime;
	public string effectFile;
	public float damageDistance;
    public float effectTime;
}

/// <summary>
/// 攻击Boss信息
/// </summary>
public class MotoShootBossInfo
{
    public int[] bossType;
	public float[] hitPoint;
    public string[] effectAnchor;
	public float effectStartTime;
	public string effectFile;
	public float effectMoveSpeed;
	public float effectTime;
}
