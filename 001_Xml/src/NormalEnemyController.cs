/*
 * Base class for ordinary enemies. At Start it links and initialises the object's
 * BiontStateController, if any. OnHit applies damage and handles death, including score, sounds,
 * the kill panel and a camera effect. OnTriggerEnter decides whether touching the player or a
 * player skill damages the enemy or the player. Subclasses override OnHit and SetEnterTrigger and
 * read player for the current move speed.
 */
using UnityEngine;

public class NormalEnemyController : EnemyActor
{
    public float m_hp = 1;
    public float m_damage = 1;

    /// <summary>
    /// Asset path passed to PoolManager for the effect shown on skill hits.
    /// </summary>
    public readonly string m_hitEffectName = "Effect/Eenmy/HitEffectCommon";

    /// <summary>
    /// When set and a state controller exists, death switches to the Death state instead of
    /// deactivating the object.
    /// </summary>
    public bool isPlayDeathAnim = false;
    /// <summary>
    /// Armed by OnTriggerEnter when the player touches with m_isUltraMode, isDragonAcceState or
    /// m_isEquipMount set, and cleared by a PlayerSkill contact. At death it selects the
    /// camera-move path over a plain shake.
    /// </summary>
    public bool canSlowDown = false;

    /// <summary>
    /// When false, contact never hurts the player and a kill plays no camera effect.
    /// </summary>
    public bool selfIsDamageToPlayer = true;
    public GameActor player
    {
        get
        {
            return GameManager.instance.Player;
        }
    }

    #region start
    public override void Start()
    {
        base.Start();
        // Every subclass starts at 10 hp regardless of the inspector value, unless it sets hp
        // again after base.Start, as GoblinNewController does.
        this.m_hp = 10;
        // The state controller is optional; without one, death in OnHit deactivates the object.
        if (GetComponent<BiontStateController>() != null)
        {
            this.esController = GetComponent<BiontStateController>();
            esController.SetInit();
        }
    }
    #endregion

    public override void SetEnterTrigger()
    {
        base.SetEnterTrigger(); 
    }

    public virtual void OnHit(float damage, bool isSkillHit = false)
    {
        // Hits are ignored when the UI manager exists but no fight is running; with no UI manager,
        // damage always applies.
        if(UImgr.instance != null)
        {
            if (!UImgr.isInFighting)
            {
                return;
            }
        }
        
        m_hp -= damage;
        if (isSkillHit)
        {
            // Skill hits show a pooled effect 0.6 up and 1 forward on z from the enemy, given a
            // time of 1 second.
            GameObject effect = PoolManager.Instance.GetItemByAssetPath(m_hitEffectName);
            EffectRecy recy = effect.GetComponent<EffectRecy>();
            recy.transform.position = transform.position + new Vector3(0,0.6f,1);
            recy.SetTime(1f);
        }
        if (m_hp <= 0)
        {
            // Score and kill feedback apply only to Monster-layer enemies without a GreenBox
            // component: 80 points, the death sound, and one of three extra sounds.
            // Random.Range(0, 3) returns 0, 1 or 2 with even odds.
            if (gameObject.layer == LayerMask.NameToLayer(Layers.Monster) && GetComponent<GreenBox>() == null)
            {
                GameManager.instance.AddScore((int)TypeScoreValue.Monster);

                MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundMonseterDeath], MusicType.Sound, false);
                MusicClipFight musicClip = MusicClipFight.SoundMonsterDeathUnNecessaryOne;              
                int musicClipIndex = Random.Range(0, 3);
                if (musicClipIndex == 0)
                    musicClip = MusicClipFight.SoundMonsterDeathUnNecessaryOne;
                else if (musicClipIndex == 1)
                    musicClip = MusicClipFight.SoundMonsterDeathUnNecessaryTwo;
                else
                    musicClip = MusicClipFight.SoundMonsterDeathUnNecessaryThird;
                MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)musicClip], MusicType.Sound, false);

                if (FightUIPanelMgr.instance != null && !GroundManager.instance.m_isTestMode)
                {
                    FightUIPanelMgr.instance.SetShowLastKillPanel();
                }

                if (selfIsDamageToPlayer)
                {
                    if (this.canSlowDown)
                    {
                        // The camera move needs a KillMonsterController and no camera move already
                        // running, and canSlowDown is cleared so it triggers once. Only when that
                        // controller reports isNearCamera does the camera move, with its speed and
                        // slow-down count; otherwise nothing plays.
                        if (GetComponent<KillMonsterController>() != null && GameManager.instance.m_mainCameraFollow.moveCamWhenKillMonster == 0)
                        {
                            this.canSlowDown = false;
                            KillMonsterController killController = GetComponent<KillMonsterController>();
                            if (killController.isNearCamera)
                            {
                                MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundCatchNearPlayer], MusicType.Sound, false);
                                GameManager.instance.m_mainCameraFollow.
                                    SetBeginMoveCamWhenKillMonster(true, killController.nearCamSpeed, killController.slowDownTimes, 1);
                                if (FightUIPanelMgr.instance)
                                {
                                    FightUIPanelMgr.instance.SetShowPerfectKillWarning();
                                }
                            }
                        }
                        else if (GameManager.instance.m_mainCameraFollow.moveCamWhenKillMonster == 0)
                        {
                            // Without a KillMonsterController, the kill falls back to a camera
                            // shake, provided no camera move is under way.
                            UImgr.instance.SetShakeMainCamera();
                        }
                    }
                    else if (GameManager.instance.m_mainCameraFollow.moveCamWhenKillMonster == 0)
                    {
                        UImgr.instance.SetShakeMainCamera();
                    }                   
                }
            }
            else if (GetComponent<GreenBox>() != null)
            {
                GameManager.instance.AddAchievemetnNum(AchievementType.DestroyGreenBox, 1);
            }
            // Clamped so that overkill leaves no negative hp.
            m_hp = 0;
            if (esController != null && isPlayDeathAnim)
            {               
                esController.SetChangeState(BiontState.Death);
            }
            else
            {

                GameHelper.SetActiveSafely(this.gameObject, false);
            }
        }
    }


    public virtual void OnTriggerEnter(Collider other)
    {
        // Dead enemies ignore all contacts.
        if (this.esController != null && this.esController.curState == BiontState.Death)
        {
            return;
        }
        if (!GameManager.GetIsPlayer(other) && other.gameObject.layer != LayerMask.NameToLayer(Layers.PlayerSkill))
        {
            return;
        }
        if (player.m_flags.m_isUltraMode || player.m_flags.isDragonAcceState || player.m_flags.m_isEquipMount)
        {
            canSlowDown = true;
        }
        if (other.gameObject.layer == LayerMask.NameToLayer(Layers.PlayerSkill))
        {
            this.canSlowDown = false;
        }
        // Any of the three player flags, or a skill contact, gives the enemy a fixed 10 damage,
        // which kills it at the default 10 hp. Otherwise the player may be hurt instead.
        if (player.m_flags.m_isUltraMode || player.m_flags.isDragonAcceState || player.m_flags.m_isEquipMount || other.gameObject.layer == LayerMask.NameToLayer(Layers.PlayerSkill))
        {
            OnHit(10f);
        }
        else if(selfIsDamageToPlayer)
        {
            // Contact damage scales with obtacleDifficulty: 25 per unit for Monster-layer enemies
            // and 20 for ChiLun, so a difficulty of 1.5 gives 37.5 and 30. Enemies on other layers
            // hurt no one.
            if (gameObject.layer == LayerMask.NameToLayer(Layers.Monster))
            {
                player.OnHurt((int)ObtacleBaseDamage.Monster * UImgr.instance.obtacleDifficulty,true);
            }
            else if (gameObject.layer == LayerMask.NameToLayer(Layers.ChiLun))
            {
                player.OnHurt((int)ObtacleBaseDamage.GearBase * UImgr.instance.obtacleDifficulty, true);
            }
        }
    }
}
