/*
 * One weapon row of data/Weapon, loaded by WeaponDataMgr; weapon index = hero index.
 */
public class WeaponProperty : BaseProperty
{
	public string weaponName;				//名字图片
}
