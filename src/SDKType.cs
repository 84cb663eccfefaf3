/// <summary>
/// SDK modules; the numeric value is sent as monetization_tool, so the order matters.
/// </summary>
public enum SDKType
{
    OFFER_WALL,
    REWARDED_VIDEO,
    NON_INCENT_WALL,
    SURVEYS
}
