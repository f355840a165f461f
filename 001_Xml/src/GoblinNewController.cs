/*
 * A goblin that runs in front of the player as a coin target. After SetEnterTrigger it cycles
 * through Move, accelerating until 10 units away and decelerating until within 4, then back.
 * Speeds are the player's speed plus offsets, applied along its local forward on each fixed step.
 * When a door set through SetTransportAwardDoor comes within 10 units, it speeds off and is
 * destroyed 15 units from the player, clearing the game's current goblin. Each hit flashes it, may
 * replay SpecialShow and pays out coins over three steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoblinNewController : NormalEnemyController
{
    GoblinState curState;

    float moveTimer;
    enum GoblinState
    {
        Stay,
        Move,//移动
        Acce,
        Dece,
        DisAppear,//消失
        End,
    }
    public float moveTime = 3;

    HitedLightController hitedLight;
    #region start
    public override void Start()
    {
        base.Start();
        // Set after base.Start, which sets hp to 10, so hits drain a very large pool; at 10 damage
        // per hit this takes 10000 hits.
        this.m_hp = 100000;
        // Stay has no movement branch, so the goblin stands still; only the door check can end
        // Stay before SetEnterTrigger.
        curState = GoblinState.Stay;
        if (this.esController != null)
        {
            this.esController.SetChangeState(BiontState.Idle);
        }

        hitedLight = GetComponent<HitedLightController>();
        GameManager.instance.curGoblin = gameObject;
    }
    #endregion    

    #region update
    private void FixedUpdate()
    {
        if (this.curState == GoblinState.Move)
        {
            // For example, with moveTime at 3, after 3 seconds of Move it switches to Acce.
            moveTimer += Time.deltaTime;
            if (moveTimer >= this.moveTime)
            {
                moveTimer = 0;
                this.curState = GoblinState.Acce;
            }

            transform.Translate(Vector3.forward * GetNormalMove() * Time.deltaTime);
        }
        else if(curState == GoblinState.Acce)
        {
            var distance = Mathf.Abs(Vector3.Distance(transform.position, GameManager.instance.Player.transform.position));
            // The switch takes effect next step; the accelerated move is still applied this frame.
            if (distance >= 10)
            {
                this.curState = GoblinState.Dece;
            }
            transform.Translate(Vector3.forward * GetAccelerate() * Time.deltaTime);
        }
        else if(this.curState == GoblinState.Dece)
        {
            var distance = Mathf.Abs(Vector3.Distance(transform.position, GameManager.instance.Player.transform.position));
            if (distance <= 4)
            {
                curState = GoblinState.Move;
                // This is the integer overload, so the next Move lasts 3 or 4 seconds, never 5.
                this.moveTime = Random.Range(3, 5);
            }
            transform.Translate(Vector3.forward * GetDecelerate() * Time.deltaTime);
        }
        // Checked in every state except DisAppear, including Stay, so coming within 10 units of
        // the door overrides the running cycle.
        if(this.curState != GoblinState.DisAppear && targetDoor != null)
        {
            var distance = Vector3.Distance(this.transform.position, this.targetDoor.transform.position);
            if(distance <= 10)
            {
                this.curState = GoblinState.DisAppear;
            }
        }
        // Runs on the same step the door check switches to it. At 15 units from the player it
        // clears the door and the game's current goblin reference and destroys the object.
        if (this.curState == GoblinState.DisAppear)
        {
            transform.Translate(Vector3.forward * GetDisappear() * Time.deltaTime);

            var distanceToPlayer = Vector3.Distance(this.transform.position, GameManager.instance.Player.transform.position);
            if(distanceToPlayer >= 15)
            {
                targetDoor = null;
                GameManager.instance.curGoblin = null;
                Destroy(this.gameObject);
            }
        }
    }
    #endregion

    /// <summary>
    /// Door the goblin runs off at; while it is null the disappear check is skipped.
    /// </summary>
    GameObject targetDoor;
    public void SetTransportAwardDoor(GameObject door)
    {
        targetDoor = door;
    }
    public override void SetEnterTrigger()
    {
        base.SetEnterTrigger();
        curState = GoblinState.Move;
        this.esController.SetChangeState(BiontState.Show);
    }

    /// <summary>
    /// Runs the base hit first, then flashes the goblin, switches to SpecialShow with 40% chance
    /// and starts the coin payout.
    /// </summary>
    public override void OnHit(float damage, bool isSkillHit = false)
    {
        base.OnHit(damage, isSkillHit);
        this.hitedLight.SetHitedLight();
        if(UnityEngine.Random.value < 0.4f)
        {
            esController.SetChangeState(BiontState.SpecialShow);
        }
        this.StartCoroutine(SetDelayShowCoinEffect());
    }

    /// <summary>
    /// The screen position is taken once, 2 units up and 1 back on z, so all three steps use where
    /// the goblin was when hit. Each step, 0.1 s apart, plays the gold sound, shows the box effect
    /// and adds 2 coins, for up to 6 per hit. A step is skipped while the fight panel is missing or
    /// inactive.
    /// </summary>
    IEnumerator SetDelayShowCoinEffect()
    {
        var pos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 2, -1));
        for (int i = 0; i < 3; i++)
        {
            if (UImgr.instance != null && FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeSelf)
            {       
                MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundHitGoldBox], MusicType.Sound, false);
                FightUIPanelMgr.instance.SetAttachGreenBox(pos);
                GameManager.instance.AddCoin(2);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// The fastest of the speeds, so the goblin pulls away during DisAppear.
    /// </summary>
    public float GetDisappear()
    {
        return this.player.GetMoveSpeed() + 8;
    }
    public float GetAccelerate()
    {
        return this.player.GetMoveSpeed() + 4;
    }

    public float GetDecelerate()
    {
        // Makes the goblin fall back toward the player, and moves it backwards if the player is
        // slower than 3.
        return this.player.GetMoveSpeed() - 3;
    }

    public float GetNormalMove()
    {
        return this.player.GetMoveSpeed();
    }
}
