/*
 * The equipment screen's 3D preview in the menu scene: the hero model (AllRoleMgr.players) with its
 * wing and weapon (EquipmentController), and the pet and mount models placed beside it, shown by
 * index (-1 = none). Dragging turns the camera's parent about the models; letting go turns it back.
 */
using System.Collections;
using UnityEngine;

public class SceneAndCameraManager : MonoBehaviour
{
    public static SceneAndCameraManager instance;

    /// <summary>
    /// 宠物模型，以宠物序号为下标
    /// </summary>
    public GameObject[] pets;
    /// <summary>
    /// 坐骑模型，以坐骑序号为下标
    /// </summary>
    public GameObject[] mounts;
    public Transform cameraParent;
    /// <summary>
    /// resetAngleSpeed is in degrees per second. At 180, a 90-degree drag turns back in half a
    /// second.
    /// </summary>
    public float resetAngleSpeed = 180;

    private int curRoleId;
    private Vector3 originAngle;

    void Awake()
    {
        instance = this;
        // The resting angle is captured once here, and SetResetAngle always returns to it.
        // cameraParent must therefore be assigned before Awake runs.
        originAngle = cameraParent.localEulerAngles;
    }

    /// <summary>
    /// 显示当前拥有的所有装备
    /// </summary>
    public void SetShowAllOwnEquipment()
    {
        // The role goes first because SetChangeRole sets curRoleId, and GetRoleEquipment uses it
        // to find the model whose wing and weapon change. Pet uses the equipped curPetId, while
        // hero and mount use the previewed temp ids.
        SetChangeRole(PlayerDataMgr.instance.curTempPlayerId);
        SetChangePet(PetDataMgr.instance.curPetId);
        SetChangeWing(WingDataMgr.instance.curWingId);
        SetChangeMountImme(MountDataMgr.instance.curTempMountId);
    }

    /// <summary>
    /// typeid：0宠物，1翅膀，2坐骑，3武器，4礼包
    /// </summary>
    public void SetChangeEquipment(int typeid, int index)
    {
        // typeid 4 (gift pack) and any other value fall to default and change nothing.
        switch (typeid)
        {
            case 0:
                SetChangePet(index);
                break;
            case 1:
                SetChangeWing(index);
                break;
            case 2:
                SetChangeMountImme(index);
                break;
            case 3:
                SetChangeWeapon();
                break;
            default:
                break;
        }
    }

    public void SetChangePet(int index)
    {
        SetShowOne(pets, index);
    }

    public void SetChangeWing(int index)
    {
        GetRoleEquipment().SetShowAppropriateWing(index);
    }

    public void SetChangeMountImme(int index)
    {
        SetShowOne(mounts, index);
    }

    public void SetDischargeMount()
    {
        // -1 matches no array index in SetShowOne, so every mount model is hidden.
        SetChangeMountImme(-1);
    }

    public void SetChangeRole(int roleid)
    {
        curRoleId = roleid;
        GameObject[] players = AllRoleMgr.instance.players;
        //角色选择界面关闭时隐藏了AllRoleMgr
        GameHelper.SetActiveSafely(AllRoleMgr.instance.gameObject, true);
        SetShowOne(players, roleid);
        // The weapon is refreshed because a new hero model has its own EquipmentController, which
        // must be dressed with the current weapon.
        SetChangeWeapon();
    }

    public void SetChangeWeapon()
    {
        GetRoleEquipment().SetShowAppropriateWeapon(WeaponDataMgr.instance.GetCurWeaponId());
    }

    public void SetCameraParentAngle(float angley)
    {
        // The drag adds to the Y angle, so successive drags accumulate. X and Z stay as they are.
        cameraParent.localEulerAngles += new Vector3(0, angley, 0);
    }

    public void SetResetCameraTween()
    {
        // The reset coroutine is stopped by the same string used to start it, so a new drag is not
        // fought by a return turn still running.
        StopCoroutine("SetResetAngle");
    }

    public void SetResetCameraAngle()
    {
        StartCoroutine("SetResetAngle");
    }

    IEnumerator SetResetAngle()
    {
        Quaternion target = Quaternion.Euler(originAngle);
        // RotateTowards snaps onto the target once it is within one step, so the loop ends.
        // Quaternion != compares with Unity's small tolerance.
        while (cameraParent.localRotation != target)
        {
            // Each frame turns at most resetAngleSpeed times the frame time. At 180 and 60 fps
            // that is 3 degrees a frame.
            cameraParent.localRotation = Quaternion.RotateTowards(cameraParent.localRotation, target, resetAngleSpeed * Time.deltaTime);
            yield return null;
        }
    }

    EquipmentController GetRoleEquipment()
    {
        // curRoleId must be set by SetChangeRole before wing or weapon calls, because it indexes
        // AllRoleMgr.players.
        return AllRoleMgr.instance.players[curRoleId].GetComponentInChildren<EquipmentController>();
    }

    void SetShowOne(GameObject[] objs, int index)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            // Exactly the object at index is activated and all others are deactivated. An index of
            // -1, or one past the array, hides them all.
            GameHelper.SetActiveSafely(objs[i], i == index);
        }
    }
}
