using System.Collections.Generic;

public class Achievement
{
	public int achievementId;
	public List<string> description = new List<string>();
	public int count;

    
}
