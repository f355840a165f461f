/*
 * AchievementType values match the achievementId numbers in the XML data; GetOneAchievement casts
 * the id straight to this enum.
 */
using System.Collections.Generic;

public enum AchievementType
{
	Collide = 1,
	EatGold = 2,
	EatDiamond =3,
	Push =4,
	LookBack = 5,
	Survice = 6,
	ComboKill = 7,
	Prop = 8,
	EatCrown =201,
	NumOftimesCrown = 202,
	ManyKill = 203,
	None = 0,
}

public class Achievement
{
	public int achievementId;
	public List<string> description = new List<string>();
	public int count;

    
}
