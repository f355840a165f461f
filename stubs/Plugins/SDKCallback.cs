/*
 * Stand-in for the channel SDK's callback interface (SDKCallback), which the game implements to
 * answer the SDK, and its reward record (GRewardItem).
 */
public interface SDKCallback
{
}

public class GRewardItem
{
}
