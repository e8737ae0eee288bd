/// <summary>
/// String key constants, each equal to its own field name; RewardID is an internal static field
/// rather than a const.
/// </summary>
public static class RemoteKey
{
    public const string Version = "Version";
    public const string BannerID = "BannerID";
    public const string FullID = "FullID";
    public const string UpdateTitle = "UpdateTitle";
    public const string UpdateContent = "UpdateContent";
    public const string IsFake = "IsFake";
    internal static string RewardID = "RewardID";
}
