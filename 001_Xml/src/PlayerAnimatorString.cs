/*
 * Animator parameter names of the hero model: ints StateI, MountI, LookI, RoleI, RollI, AttackI;
 * bools IsOnMount, IsFall.
 */
public static class PlayerAnimatorString
{
    public const string StateI = "StateI";
    public const string IsOnMount = "IsOnMount";
    public const string MountI = "MountI";
    public const string LookI = "LookI";
    public const string RoleI = "RoleI";
    public const string IsFall = "IsFall";
    public const string RollI = "RollI";
    public const string AttackI = "AttackI";
}
