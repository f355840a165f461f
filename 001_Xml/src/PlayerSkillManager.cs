/*
 * Builds every hero's attack data once from the bundled RoleSkill XML table and serves it by hero
 * index. The first read of Instance creates the object and calls InitSkill. InitSkill walks each
 * hero entry and parses its four attack lists (ground, mounted, dragon, moto normal) into
 * SkillInfo arrays with identical code, converting millisecond times to seconds. GetPlayerSkill
 * then returns the stored PlayerSkill for a playerI value.
 */
using UnityEngine;
using System.Security;
using System.Globalization;
using Mono.Xml;


public class PlayerSkillManager
{
	//升级表
	public PlayerSkill[] m_skillArr;
	/// <summary>
	/// Created lazily by Instance, so the table is parsed only on that first access and the first
	/// caller pays the load cost.
	/// </summary>
	private static PlayerSkillManager instance;
	public static PlayerSkillManager Instance
	{
		get 
		{
			if (instance == null) {
				instance = new PlayerSkillManager ();
				instance.InitSkill ();
			}
			
			return instance;
		}
	}
	
	void InitSkill ()
	{
		// Path under a Resources folder, given without an extension; the loaded asset's text is
		// passed to the Mono XML parser.
		string path = "data/RoleSkill";
		SecurityParser parser = new SecurityParser();
		
		parser.LoadXml(Resources.Load(path).ToString());
		
		SecurityElement e = parser.ToXml();
		
		// Four fixed slots indexed by each entry's playerI, so playerI must be 0 to 3. Any other
		// value throws at the store below, and heroes absent from the table leave null slots.
		m_skillArr = new PlayerSkill[4];

		// Each child of the root element is one hero entry holding roleI, playerI and the four
		// attack-list elements.
		foreach (SecurityElement sf in e.Children)
		{
			PlayerSkill roleSkill = new PlayerSkill();

			
			// int.Parse throws if the tag is missing or is not a whole number, and that stops the
			// loading of the whole table.
			roleSkill.roleI = int.Parse(sf.SearchForTextOfTag("roleI"));
			roleSkill.playerI = int.Parse(sf.SearchForTextOfTag("playerI"));

			// All four list elements are required for each hero; if one is absent the lookup
			// returns null and reading its Children throws.
			SecurityElement attackSkill = sf.SearchForChildByTag("attackSkill");
			// Sized by the child count but filled by attackI, so the attackI values in a list must
			// run exactly from 0 to Count-1. A gap or duplicate leaves a null slot, and a value
			// that is too large throws.
			SkillInfo[] groundAttacks = new SkillInfo[attackSkill.Children.Count];


			foreach (SecurityElement ach in attackSkill.Children)
			{
				SkillInfo attack = new SkillInfo();
				attack.attackI = int.Parse(ach.SearchForTextOfTag("attackI"));

				// One string variable is reused for every tag's text in this block. An empty or
				// missing value is only logged, and the matching field is left null.
				string hitPoint = ach.SearchForTextOfTag("hitPoint");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} hitPoint is Null",roleSkill.playerI));
				}
				else
				{
					// Splits on ';' into floats, so "200;450" gives two hit times, still in
					// milliseconds at this point.
					attack.hitPoint = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectAnchor");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectAnchor is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectAnchor = hitPoint.Split(new char[1]{';'});
				}
				
				hitPoint = ach.SearchForTextOfTag("effectStartTime");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectStartTime is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectStartTime = GameHelper.ToFloatArr(hitPoint, ';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectFile");
				// There is no empty check here, so an empty tag gives an array holding one empty
				// string.
				attack.effectFile = hitPoint.Split(new char[1]{';'});

                hitPoint = ach.SearchForTextOfTag("skillEffectFile");
                attack.skillEffectFile = hitPoint.Split(new char[1] { ';' });

                hitPoint = ach.SearchForTextOfTag("effectTime");
                attack.effectTime = GameHelper.ToFloatArr(hitPoint,';');

                hitPoint = ach.SearchForTextOfTag("damageDistance");
                if (string.IsNullOrEmpty(hitPoint))
                {
                    Debug.LogError(string.Format("Player{0} damageDistance is Null",roleSkill.playerI));
                }
                else
                {
                    // A single value, not a list, written with a point as the decimal separator
                    // whatever the device's culture.
                    attack.damageDistance = float.Parse(hitPoint, CultureInfo.InvariantCulture);
                }

				// 秒
				for( int i = 0;i < attack.hitPoint.Length; i ++ )
				{
					attack.hitPoint[i] = attack.hitPoint[i] / 1000;
					attack.effectStartTime[i] = attack.effectStartTime[i] / 1000;
					attack.effectTime[i] = attack.effectTime[i] / 1000;

				}

				// Stored by its own attackI, not by its position in the XML.
				groundAttacks[attack.attackI] = attack;
			}

			
			
			// Mounted attacks, parsed exactly like the ground list above, go into the
			// onAnimalAttackSkill array.
			SecurityElement attackOnMountSkill = sf.SearchForChildByTag("attackOnMountSkill");
			SkillInfo[] mountAttacks = new SkillInfo[attackOnMountSkill.Children.Count];
			
			foreach (SecurityElement ach in attackOnMountSkill.Children)
			{
				SkillInfo attack = new SkillInfo();
				attack.attackI = int.Parse(ach.SearchForTextOfTag("attackI"));
				
				string hitPoint = ach.SearchForTextOfTag("hitPoint");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} hitPoint is Null",roleSkill.playerI));
				}
				else
				{
					attack.hitPoint = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectAnchor");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectAnchor is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectAnchor = hitPoint.Split(new char[1]{';'});
				}
				
				hitPoint = ach.SearchForTextOfTag("effectStartTime");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectStartTime is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectStartTime = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectFile");
				attack.effectFile = hitPoint.Split(new char[1]{';'});

                hitPoint = ach.SearchForTextOfTag("skillEffectFile");
                attack.skillEffectFile = hitPoint.Split(new char[1] { ';' });
				
				hitPoint = ach.SearchForTextOfTag("effectTime");
				attack.effectTime = GameHelper.ToFloatArr(hitPoint,';');

                hitPoint = ach.SearchForTextOfTag("damageDistance");
                if (string.IsNullOrEmpty(hitPoint))
                {
                    Debug.LogError(string.Format("Player{0} damageDistance is Null", roleSkill.playerI));
                }
                else
                {
                    attack.damageDistance = float.Parse(hitPoint, CultureInfo.InvariantCulture);
                }
				
				// 秒
				for( int i = 0;i < attack.hitPoint.Length; i ++ )
				{
					attack.hitPoint[i] = attack.hitPoint[i] / 1000;
					attack.effectStartTime[i] = attack.effectStartTime[i] / 1000;
					attack.effectTime[i] = attack.effectTime[i] / 1000;
				}
				
				mountAttacks[attack.attackI] = attack;
			}

			// Dragon-form attacks are parsed the same way and end up in dragonAttackSkill.
			SecurityElement attackOnDragonSkill = sf.SearchForChildByTag("attackOnDragonSkill");
			SkillInfo[] dragonAttacks = new SkillInfo[attackOnDragonSkill.Children.Count];
			
			foreach (SecurityElement ach in attackOnDragonSkill.Children)
			{
				SkillInfo attack = new SkillInfo();
				attack.attackI = int.Parse(ach.SearchForTextOfTag("attackI"));
				
				string hitPoint = ach.SearchForTextOfTag("hitPoint");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} hitPoint is Null",roleSkill.playerI));
				}
				else
				{
					attack.hitPoint = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectAnchor");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectAnchor is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectAnchor = hitPoint.Split(new char[1]{';'});
				}
				
				hitPoint = ach.SearchForTextOfTag("effectStartTime");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectStartTime is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectStartTime = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectFile");
				attack.effectFile = hitPoint.Split(new char[1]{';'});

                hitPoint = ach.SearchForTextOfTag("skillEffectFile");
                attack.skillEffectFile = hitPoint.Split(new char[1] { ';' });
				
				hitPoint = ach.SearchForTextOfTag("effectTime");
				attack.effectTime = GameHelper.ToFloatArr(hitPoint,';');

                hitPoint = ach.SearchForTextOfTag("damageDistance");
                if (string.IsNullOrEmpty(hitPoint))
                {
                    Debug.LogError(string.Format("Player{0} damageDistance is Null", roleSkill.playerI));
                }
                else
                {
                    attack.damageDistance = float.Parse(hitPoint, CultureInfo.InvariantCulture);
                }
				
				// 秒
				for (int i = 0; i < attack.hitPoint.Length; i ++ )
				{
					attack.hitPoint[i] = attack.hitPoint[i] / 1000;
					attack.effectStartTime[i] = attack.effectStartTime[i] / 1000;
					attack.effectTime[i] = attack.effectTime[i] / 1000;
				}
				
				dragonAttacks[attack.attackI] = attack;
			}

			
			// The shootNormalSkill list is parsed into SkillInfo, not MotoShootNormalInfo, and
			// becomes onMotoNormalAttackSkill.
			SecurityElement shootNormalSkill = sf.SearchForChildByTag("shootNormalSkill");
			SkillInfo[] motoNormalAttacks = new SkillInfo[shootNormalSkill.Children.Count];
			
			foreach (SecurityElement ach in shootNormalSkill.Children)
			{
				SkillInfo attack = new SkillInfo();
				attack.attackI = int.Parse(ach.SearchForTextOfTag("attackI"));
				
				string hitPoint = ach.SearchForTextOfTag("hitPoint");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} hitPoint is Null",roleSkill.playerI));
				}
				else
				{
					attack.hitPoint = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectAnchor");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectAnchor is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectAnchor = hitPoint.Split(new char[1]{';'});
				}
				
				hitPoint = ach.SearchForTextOfTag("effectStartTime");
				if (string.IsNullOrEmpty(hitPoint))
				{
					Debug.LogError(string.Format("player{0} effectStartTime is Null",roleSkill.playerI));
				}
				else
				{
					attack.effectStartTime = GameHelper.ToFloatArr(hitPoint,';');
				}
				
				hitPoint = ach.SearchForTextOfTag("effectFile");
				attack.effectFile = hitPoint.Split(new char[1]{';'});

                hitPoint = ach.SearchForTextOfTag("skillEffectFile");
                attack.skillEffectFile = hitPoint.Split(new char[1] { ';' });
				
				hitPoint = ach.SearchForTextOfTag("effectTime");
				attack.effectTime = GameHelper.ToFloatArr(hitPoint,';');

                hitPoint = ach.SearchForTextOfTag("damageDistance");
                if (string.IsNullOrEmpty(hitPoint))
                {
                    Debug.LogError(string.Format("Player{0} damageDistance is Null", roleSkill.playerI));
                }
                else
                {
                    attack.damageDistance = float.Parse(hitPoint, CultureInfo.InvariantCulture);
                }
				
				// 秒
				for (int i = 0; i < attack.hitPoint.Length; i ++ )
				{
					attack.hitPoint[i] = attack.hitPoint[i] / 1000;
					attack.effectStartTime[i] = attack.effectStartTime[i] / 1000;
					attack.effectTime[i] = attack.effectTime[i] / 1000;
				}
				
				motoNormalAttacks[attack.attackI] = attack;
			}

			// The arrays are attached only after all four lists have parsed, so a hero entry
			// either gets all four or loading stops with an exception.
			roleSkill.groundeAttack = groundAttacks;
			roleSkill.onAnimalAttackSkill = mountAttacks;
			roleSkill.dragonAttackSkill = dragonAttacks;
			roleSkill.onMotoNormalAttackSkill = motoNormalAttacks;

			// Stored by playerI, not roleI, so a later entry with the same playerI replaces an
			// earlier one.
			m_skillArr[roleSkill.playerI] = roleSkill;
		}
    }
    
    /// <summary>
    /// Indexes by the playerI value despite the parameter name. It returns null for a slot no entry
    /// filled and throws for values outside 0 to 3.
    /// </summary>
    public PlayerSkill GetPlayerSkill(int roleID)
    {
		return m_skillArr[roleID];
    }
}
