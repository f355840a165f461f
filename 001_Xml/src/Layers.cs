/*
 * Layer names passed to LayerMask.NameToLayer.
 */
public static class Layers
{
    public const string Player = "Player";
    public const string Monster = "Monster";
    public const string ChiLun = "ChiLun";
    public const string PlayerSkill = "PlayerSkill";
}
