/*
 * Switches which equipment models are visible: for wings and weapons, the object at the given
 * index is activated and every other object in the same array is deactivated, each change going
 * through GameHelper.SetActiveSafely. Weapon calls apply the same index to allWeaponObjs and to
 * kapoOtherHandWeapons, so the two arrays are expected to line up by index.
 */
using UnityEngine;

/// <summary>
/// Equip controller.
/// 装备控制器
/// </summary>
public class EquipmentController : MonoBehaviour
{
    public GameObject[] allWingObjs;
    public GameObject[] allPetObjs;
    public GameObject[] allWeaponObjs;
    public GameObject[] kapoOtherHandWeapons;

    /// <summary>
    /// Sets the show appropriate wing.
    /// 设置显示对应类型的翅膀
    /// </summary>
    /// <param name="wingid">Wingid.</param>
	public void SetShowAppropriateWing(int wingid)
    {
        for (int i = 0; i < allWingObjs.Length; i++)
        {
            // Any wingid outside 0..Length-1, including a negative one, matches no index, so every
            // wing ends up hidden.
            if (i != wingid)
            {
                GameHelper.SetActiveSafely(allWingObjs[i], false);
            }
            else
            {
                GameHelper.SetActiveSafely(allWingObjs[i], true);
            }
        }
    }

    /// <summary>
    /// Sets the show appropriate weapon.
    /// 设置显示对应类型的武器
    /// </summary>
    /// <param name="weaponid">Weaponid.</param>
    public void SetShowAppropriateWeapon(int weaponid)
    {
        // A negative id returns before anything is touched, leaving the current weapons as they
        // were.
        if (weaponid < 0) return;
        for (int i = 0; i < allWeaponObjs.Length; i++)
        {
            if (i != weaponid)
            {
                GameHelper.SetActiveSafely(allWeaponObjs[i], false);
            }
            else
            {
                GameHelper.SetActiveSafely(allWeaponObjs[i], true);
            }
        }
        for (int i = 0; i < kapoOtherHandWeapons.Length; i++)
        {
            if (i != weaponid)
            {
                GameHelper.SetActiveSafely(kapoOtherHandWeapons[i], false);
            }
            else
            {
                GameHelper.SetActiveSafely(kapoOtherHandWeapons[i], true);
            }
        }
    }

    /// <summary>
    /// Sets the disappear current weapon.
    /// 设置消失当前武器
    /// </summary>
    /// <param name="weaponid">Weaponid.</param>
    public void SetDisappearCurWeapon(int weaponid)
    {
        if (weaponid < 0) return;
        // Indexed directly, so weaponid must be below allWeaponObjs.Length; the loop below only
        // hides the other-hand object when weaponid is also within that array.
        GameHelper.SetActiveSafely(allWeaponObjs[weaponid], false);
        for (int i = 0; i < kapoOtherHandWeapons.Length; i++)
        {
            if (i == weaponid)
            {
                GameHelper.SetActiveSafely(kapoOtherHandWeapons[weaponid], false);
            }
        }
    }


}
