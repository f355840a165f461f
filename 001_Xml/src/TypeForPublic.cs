/*
 * Shared enums and delegate types used across the game, covering achievements, player actions and
 * animations, bosses, items, sounds, obstacles and spline settings. Several enums give two names
 * one value (for example BonusType.Gold equals Coin), so such names compare equal and cannot be
 * told apart once stored as a number. Where values are explicit they matter to any code that casts
 * these enums to int or back.
 */
using UnityEngine;


public enum AchievementType
{
    RunDistance,
    DoubleJumpNum,
    Acceleration,
    DestroyGreenBox,
    DestroyBlueBox,
    ReceiveCoin,
    ReceiveRedStar,
    StepOnSpring,
    RunOnTheWall,
    CallMount,
    KillBoss,
    AvoidMissile,
    CastSkill,
    None
}

public enum ActionType
{
    Idle,
    Run,
    Fall,
    Accelerate,
    Jump,
    DJump,
    Attack,
    Hurt,
    Shoot,
    OnRope,
    OnSpring,
    OnBalloon,
    OnBounceSpring,
    OnWalkableWall,
    OnCrossPlane,
    MotoReady,
    MountRun,
    MountJump,
    MountDJump,
    MountFall,
    MountAttack,
    MountAcc,
    MountWalkWall,
    MountOnSpring,
    MountOnBalloon,
    MountOnBounceSpring,
    MountOnCrossPlane,
    MountOnRope,
    MountEnd,
    Dead,
    Relive,
    TransportShow,
    /// <summary>
    /// None is 32 and Last is 33, the highest value, one past every other member.
    /// </summary>
    None,
    Last

}

public enum AnimationType
{
    /// <summary>
    /// Later members count on from -2, so Idle is -1, Run is 0, Jump is 1 and TransportShow ends at
    /// 16.
    /// </summary>
    Dead = -2,
    Idle,
    Run,
    Jump, RoleSlide, Sprint, DJump, Fall,
    Roll,
    Attack, RunOnWall, MountReady, Shoot, MountRunWhenShoot, Hurt,
    SpecialShoot,
    SkillShoot,
    MotoSpring,
    TransportShow
}

public enum Axis
{
    X,
    Y,
    Z
}

public enum BiontState
{
    Show,
    SpecialShow,
    Idle,
    Attack,
    Death,
    Walk,
    Attack2,
    Jump,
    Attack3,
    None
}

/// <summary>
/// Shares its first four names and values (0 to 3) with BossType, but None here is 4, while in
/// BossType 4 is GayRobot and None is 5.
/// </summary>
public enum BiontType
{
    StoneBoss,
    GayBoss,
    WolfBoss,
    CowBoss,
    None
}


public enum BonusType
{
    Coin,
    Star,
    Gold = Coin
}

public enum BossType
{
    StoneBoss,
    GayBoss,
    WolfBoss,
    CowBoss,
    GayRobot,
    None
}

public delegate void Callback_Void_FF(float param1, float param2);

public delegate void Callback_Void_I(int param);

public delegate void Callback_Void_Void();

public enum ConsumeType
{
    Buy,
    Upgrade,
    OnKeyFullLevel,
    /// <summary>
    /// Exchange is an alias of Buy, both 0.
    /// </summary>
    Exchange = Buy
}

public enum CurTypeOfPower
{
    None,
    Player,
    Pet,
    Wing,
    Mount,
    Package
}

public enum EndlessModeDifficulty
{
    Easy,
    Difficulty,
    Boss,
    AwardLevel
}

public enum EventTypeY
{
    None,
    Idle,
    Accelerate,
    AccelerateEnd,
    Jump,
    Djump,
    Attack,
    Hurt,
    Shoot,
    OnSpring,
    OnFloor,
    OnAir,
    OnBallon,
    OnBounceSpring,
    OnWalkableWall,
    OnCrossPlane,
    OnRope,
    MountGet,
    MountRun,
    MountJump,
    MountDJump,
    MountAttack,
    MountAcc,
    MountFall,
    MountWalkWall,
    MountOnSpring,
    MountOnBallon,
    MountOnBounceSpring,
    MountOnCrossPlane,
    MountOnRope,
    MountEnd,
    MountDestroy,
    NotOnFloor,
    Dead,
    Relive,
    TransportShow
}

public enum GiftPath
{
    Path_PassFirstLevelBackToSelectRolePanel,
    Path_ToSelectRolePanel,
    Path_BackToSelectRolePanelFromFight,
    Path_SuccessPanel
}

public enum GiftType
{
    None,
    VipGift,
    PackageGift,
    OneYuanGift
}

[System.Serializable]
public enum GuideIndex
{
    FirstStep,
    SecondStep,
    None
}

public enum ItemID
{
    None,
    Diamond,
    Coin,
    Rmb,
    Level,
    Revive,
    Pet1 = 101,
    Pet2,
    Pet3,
    Pet4,
    Pet5,
    Mount1 = 201,
    Mount2,
    Mount3,
    Mount4,
    Mount5,
    Mount6,
    Wing1 = 301,
    Wing2,
    Wing3,
    Wing4,
    Weapon1 = 401,
    Weapon2,
    Weapon3,
    Weapon4,
    Package1 = 501,
    Package2,
    Package3,
    Package4,
    /// <summary>
    /// Counting on from Package4 = 504, vip is 505 and OneYuanGift 506; PennyGift is set to 508, so
    /// no member holds 507.
    /// </summary>
    vip,
    OneYuanGift,
    PennyGift = 508,
    Player1 = 1001,
    Player2,
    Player3,
    Player4,
    Pet1Fragment = 601,
    Pet2Fragment,
    Pet3Fragment,
    Pet4Fragment,
    Pet5Fragment,
    Mount1Fragment = 701,
    Mount2Fragment,
    Mount3Fragment,
    Mount4Fragment,
    Mount5Fragment,
    Mount6Fragment,
    Wing1Fragment = 801,
    Wing2Fragment,
    Wing3Fragment,
    Wing4Fragment
}

public enum LevelType
{
    Normal,
    Endless,
    Boss,
    Easy = Normal
}

public enum MountIndex
{
    Fox,
    SuperMoto,
    NormalTiger,
    Dragon,
    SuperTiger,
    DefaultMoto
}

public enum MountType
{
    Moto,
    Animal,
    Dragon,
    Character,
    /// <summary>
    /// Car and Bird both equal Moto (0), so the three names compare equal.
    /// </summary>
    Car = Moto,
    Bird = Moto
}

public enum MusicClipFight
{
    BGMFightOne,
    BGMFightSecond,
    BGMFightThird,
    BGMFightBoss,
    SoundMount0Show,
    SoundMount1Show,
    SoundMount2Show,
    SoundMount3Show,
    SoundMount4Show,
    SoundMount5Show,
    SoundMonsterDeathNecessary,
    SoundMonsterDeathUnNecessaryOne,
    SoundMonsterDeathUnNecessaryTwo,
    SoundMonsterDeathUnNecessaryThird,
    SoundGearDeath,
    SoundPlayerAttack1,
    SoundPlayerAttack2,
    SoundPlayerAttack3,
    SoundPlayerAttackLastOne,
    SoundPlayerAttackLastTwo,
    SoundKaPoSKillAttack,
    SoundPlayerAttackOnMoto,
    SoundPlayerBackAttackOnMoto,
    SoundPlayerBackGunOnMoto,
    SoundPlayerHurt,
    SoundEnterAwardLevel,
    SoundAppearBoss,
    SoundGayRobotCompoent,
    SoundGayRobotCompoent2,
    SoundGayRobotIceAttack,
    SoundGayRobotDiskAttack,
    SoundGayRobotLightAttack,
    SoundGayRobotBeginCompo,
    SoundGayRobotAppear,
    SoundGayRobotDeath,
    SoundAlySkillSlogan,
    SoundNawaSkillSlogan,
    SoundKapoSkillSlogan,
    SoundZsSkillSlogan,
    SoundAlySkill,
    SoundNawaSkill,
    SoundAirShow,
    SoundTriggerAttackBossProp,
    SoundDownFormAir,
    SoundBossPublicLight,
    SoundWolfBossAppear,
    SoundWolfBossLightBall,
    SoundCowBossAppear,
    SoundCowBossFireBall,
    SoundBossPublicDeath,
    SoundAccelerate,
    SoundJump,
    SoundDJump,
    SoundCoin,
    SoundStar,
    SoundGreenBox,
    SoundSpring,
    SoundBounceSpring,
    SoundHitGoblin,
    SoundAttackPropHit,
    SoundHitWinZone,
    SoundCatchNearPlayer,
    /// <summary>
    /// Aliases: SoundMonseterDeath shares the value of SoundMonsterDeathNecessary and
    /// SoundHitGoldBox that of SoundHitGoblin, adding no new values.
    /// </summary>
    SoundMonseterDeath = SoundMonsterDeathNecessary,
    SoundHitGoldBox = SoundHitGoblin
}

public enum MusicClipUI
{
    BGMMainCity,
    SoundStartGame,
    SoundConfirm,
    SoundBack,
    SoundRankUpgrade,
    SoundOpenTreasure,
    SoundAddScore,
    SoundWinPanel,
    SoundSelectRole,
    SoundOpenLevel,
    SoundPageTurn,
    SoundAchieveAchievement,
    SoundPet0Solgan,
    SoundPet1Solgan,
    SoundPet2Solgan,
    SoundPet3Solgan,
    SoundPet4Solgan,
    SoundAlySolgan,
    SoundNawaSolgan,
    SoundKapoSolgan,
    SoundZsSolgan,
    SoundPowerUp,
    SoundVipPackage,
    SoundHomePage,
    SoundVip = SoundVipPackage
}

public enum MusicType
{
    BGM,
    Sound
}

public enum ObstacleType
{
    静态障碍,
    两点移动,
    原地漂浮,
    曲线移动,
    积木动画,
    折线移动,
    多功能
}

public enum ObtacleBaseDamage
{
    /// <summary>
    /// Values repeat: GearBase and LightningBase are both 20, and StoneBossLightBase and
    /// GayRobotDiskBase are both 0, so those pairs compare equal as enum values.
    /// </summary>
    HoleBase = 45,
    GearBase = 20,
    LightningBase = 20,
    MissileBase = 35,
    Monster = 25,
    StoneBossLightBase = 0,
    CowBossFireBallBase = 1,
    WolfBossLightBase = 21,
    WolfBossLightBallBase = 9,
    GayBossIceBase = 19,
    GayBossLightBase = 10,
    GayRobotIceBase = 18,
    GayRobotFireLightBase = 11,
    GayRobotDiskBase = 0
}

/// <summary>
/// Event handler signature taking the sender and a GameEvent argument.
/// </summary>
public delegate void OnGameEvent(object sender, GameEvent e);

public enum RankUpgradType
{
    None,
    StageUpgrade,
    RankUpgrade
}

/// <summary>
/// Type of RecycleAble.m_recyType; values run from SceneItem 0 to Goblin 3.
/// </summary>
public enum RecyType
{
    SceneItem,
    NormalEnemy,
    Boss,
    Goblin
}

public enum SpecialBillintType
{
    Role,
    Shop,
    SuperAwake,
    WeaponAwake
}

public enum SpringAxis
{
    x,
    y,
    z
}

[System.Serializable]
public enum StoneBossState
{
    Stay,
    Move,
    Recovery,
    None
}

public enum ThemeType
{
    Future,
    FlowerHouse,
    Forest,
    City
}

public enum TypeCoinValue
{
    /// <summary>
    /// Casting to int yields the listed amount, e.g. (int)TypeCoinValue.GoldCup is 10.
    /// </summary>
    Coin = 1,
    GreenBox = 2,
    GoldCup = 10
}

public enum TypeScoreValue
{
    NormalDistance = 10,
    BlueBox = 500,
    RedStar = 100,
    Monster = 80
}

public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}

public enum eOrientationMode
{
    NODE,
    TANGENT
}

public enum eWrapMode
{
    ONCE,
    LOOP
}
