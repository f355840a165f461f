using UnityEngine;

public class LevelStar
{
	public int levelId;						//关卡Id
	public int firstStarStandar;			//一星通关第1个
	public int secondStarStandar;			//二星通关第2个
	public int thirdStarStandar;			//三星通关第3个
}
