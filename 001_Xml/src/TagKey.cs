/*
 * Tags of the triggers the player tests with CompareTag: a hole and the finish line.
 */
public static class TagKey
{
    public const string DeadZone = "DeadZone";
    public const string WinZone = "WinZone";
}
