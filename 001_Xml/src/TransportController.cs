/*
 * Handles the player entering a transport trigger in endless mode, switching between a boss level
 * and the normal run. On entry it halts the player and turns off gravity. If not yet in Boss, it
 * picks a boss from a pool in GameManager and switches to Boss. If already in Boss, it returns to
 * Easy or Difficulty, alternating via oldDifficulty. Both paths run SetDelayInitPlayerInfo, which
 * plays the door transition, moves the player to the current road's birth point, restores gravity
 * and speed, and finally deactivates this trigger.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;


public class TransportController : MonoBehaviour
{
    GameActor curPlayer
    {
        get { return GameManager.instance.Player; }
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            GC.Collect();
            GameHelper.SetActiveSafely(curPlayer.mountAppearEffect, false);
            // The player stays stopped and weightless until the coroutine restores speed and
            // gravity after the door sequence.
            curPlayer.m_physics.m_moveSpeed = 0;
            curPlayer.m_physics.m_rigid.useGravity = false;
            if (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.Boss) {
                GameManager.instance.sheildJumpBtn = true;
                MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundEnterAwardLevel], MusicType.Sound, false);
                if (FightUIPanelMgr.instance != null)
                {
                    FightUIPanelMgr.instance.SetDisappearSkillBtn();
                }
                // Draws a boss without replacement: a random entry is removed from
                // tempBossAppearIndex, and when the pool empties it is refilled from
                // bossAppearIndex, so each entry comes up once per cycle. An empty pool at this
                // point makes the list index throw.
                int index = UnityEngine.Random.Range(0, GameManager.instance.tempBossAppearIndex.Count);
                int appearIndex = GameManager.instance.tempBossAppearIndex[index];
                GameManager.instance.tempBossAppearIndex.RemoveAt(index);
                if (GameManager.instance.tempBossAppearIndex.Count == 0)
                {
                    for (int i = 0; i < GameManager.instance.bossAppearIndex.Length; i++)
                    {
                        GameManager.instance.tempBossAppearIndex.Add(GameManager.instance.bossAppearIndex[i]);
                    }
                }

                BossDataMgr.instance.currentBossType = (BossType)appearIndex;
                // The coroutine's steps up to its first yield run immediately inside this call,
                // before endlessModeDifficulty is set to Boss on the next line.
                StartCoroutine(SetDelayInitPlayerInfo((int)EndlessModeDifficulty.Boss));
                GameManager.instance.endlessModeDifficulty = EndlessModeDifficulty.Boss;
                GameManager.instance.enterBossModeNum++;
            } else {
                curPlayer.m_flags.mountInvalid = false;
                curPlayer.m_flags.m_isUltraMode = true;
                if (FightUIPanelMgr.instance != null)
                {
                    FightUIPanelMgr.instance.SetShowSkillBtn();
                }
                // Alternates the normal difficulty: if oldDifficulty is Easy the result is
                // Difficulty, otherwise Easy. The choice is stored back in oldDifficulty for the
                // next return.
                if (GameManager.instance.oldDifficulty == EndlessModeDifficulty.Easy) {
					GameManager.instance.endlessModeDifficulty = EndlessModeDifficulty.Difficulty;
                } else {
					GameManager.instance.endlessModeDifficulty = EndlessModeDifficulty.Easy;
                }

                GameManager.instance.oldDifficulty = GameManager.instance.endlessModeDifficulty;
                StartCoroutine(SetDelayInitPlayerInfo((int)GameManager.instance.endlessModeDifficulty));
            }
        }
     
    }
    /// <summary>
    /// difficulty is an EndlessModeDifficulty as an int; Boss means entering the boss level, and
    /// any other value means returning to the normal run.
    /// </summary>
    IEnumerator SetDelayInitPlayerInfo(int difficulty)
    {
		if (difficulty == (int)EndlessModeDifficulty.Boss) {
			curPlayer.m_flags.m_isUltraMode = true;
			if (curPlayer.currentPet != null)
			{
				Destroy(curPlayer.currentPet.gameObject);
            }
            curPlayer.m_flags.m_isMountHit = false;
            GameManager.instance.isInBossState = true;
            if (FightUIPanelMgr.instance != null)
            {
                FightUIPanelMgr.instance.SetDisAppearMountInfo();
            }
			GameManager.instance.SetShowEnterTransportEffect ();
			// Puts the model back under the player root with zero local position and rotation
			// before the mount object below is destroyed.
			curPlayer.m_playerModelTran.SetParent (curPlayer.transform);
			curPlayer.m_playerModelTran.localPosition = Vector3.zero;
			curPlayer.m_playerModelTran.localEulerAngles = Vector3.zero;
			if (curPlayer.m_mount != null) {
                curPlayer.m_flags.m_isEquipMount = false;
			    Destroy (curPlayer.m_mount.gameObject);
                curPlayer.m_physics.ResetSpeedLoseMount();
                CameraFollow.instace.SetChangeOffsetAboutMount();
            }
			curPlayer.m_stateMachine.SetNewStateForcely (ActionType.Run);
            curPlayer.m_flags.isHitTransport = true;
            GameManager.instance.SetCameraCullingWhenEnterAwardLevel();
                GameHelper.SetActiveSafely(FightUIPanelMgr.instance.mountPanel, false);
                GameHelper.SetActiveSafely(FightUIPanelMgr.instance.mountEnergyPanel, false);

			GameManager.instance.SetCameraFirstStepInTransportShowState ();
			// Waits for the panel's enter-door sequence to finish before the player is
			// repositioned.
			yield return StartCoroutine (FightUIPanelMgr.instance.SetEnterTransportDoor (difficulty));
		} else {
            GameManager.instance.isInBossState = false;
            yield return StartCoroutine (FightUIPanelMgr.instance.SetLeaveTransportDoor (difficulty));
        }
        CameraFollow.instace.SetOffsetZ(false);

        if (difficulty != (int)EndlessModeDifficulty.Boss) {
            // Returning from a wolf or cow boss sets the same mount flags that TrialMountTrigger
            // sets, but with originMountId and m_isTrialMount false, and restores normal speed.
            if (BossDataMgr.instance.currentBossType == BossType.WolfBoss ||
                BossDataMgr.instance.currentBossType == BossType.CowBoss) {
                curPlayer.m_physics.ResetNormalSpeed ();
                curPlayer.m_flags.m_isTrialMount = false;
                curPlayer.m_flags.m_isMountDestroy = curPlayer.m_flags.m_isEquipMount;
                curPlayer.m_flags.m_isMountHit = true;
                curPlayer.m_flags.m_mountID = curPlayer.originMountId;
                curPlayer.m_testMountID = curPlayer.originMountId;
            }
        }
        // The birth point is found once by the child name "BirthPos" and cached on the road.
        if (GroundManager.instance.currentRoad.birthTran == null) {
            GroundManager.instance.currentRoad.birthTran = GroundManager.instance.currentRoad.transform.FindChild ("BirthPos");
        }
        Transform birthPoint = GroundManager.instance.currentRoad.birthTran;
        curPlayer.transform.position = birthPoint.position;
        GameManager.instance.oldPlayerPos = curPlayer.transform.position;
        curPlayer.transform.forward = Vector3.forward; 
        curPlayer.m_physics.m_rigid.useGravity = true;
        if (difficulty != (int)EndlessModeDifficulty.Boss) {
            GameManager.instance.SetPlayBGM();
            if (curPlayer.m_testPetID > -1) {
                curPlayer.SetBornPet ();
            }
            // Every second boss return ramps up the run: with enterBossModeNum at 2, 4, 6 and so
            // on, obstacles increase and base speed rises by 1, capped at 10. For example, 9.5
            // becomes 10.5, which is clamped to 10. Odd counts just restore the base speed.
            if (GameManager.instance.enterBossModeNum % 2 == 0 && GameManager.instance.enterBossModeNum / 2 != 0) {
                UImgr.instance.SetAddObtacleDiffEndlessMode();
                curPlayer.m_physics.m_originalMoveSpeed++;
                if (curPlayer.m_physics.m_originalMoveSpeed >= 10f) {
                    curPlayer.m_physics.m_originalMoveSpeed = 10f;
                }

                curPlayer.m_physics.m_moveSpeed = curPlayer.m_physics.m_originalMoveSpeed;
            }
            else {
                curPlayer.m_physics.m_moveSpeed = curPlayer.m_physics.m_originalMoveSpeed;
            }

        } else {
            Camera.main.transform.SetParent(null);
			GameManager.instance.sheildJumpBtn = false;
			MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.BGMFightBoss],MusicType.BGM,false);
			GameManager.instance.SetResetCameraCullingWhenEnterBossLevel();
            GameManager.instance.beginBossMode = true;
            GameManager.instance.SetShowBossWarning();

            curPlayer.m_physics.m_moveSpeed = curPlayer.m_physics.m_originalMoveSpeed;
        }
        // Deactivating the object would stop its coroutines, which is why this runs as the
        // coroutine's last statement.
        GameHelper.SetActiveSafely(this.gameObject, false);
      
    }
}
