/// <summary>
/// One module's settings, set by the game before DelegateController.Create()
/// </summary>
public abstract class OTSettings<T> where T : OTSettings<T>, new()
{
    private static readonly T instance = new T();

    private string appId;
    private string secretKey;
    private string userId;

    /// <summary>
    /// Singleton Instance
    /// </summary>
    public static T Instance
    {
        get { return instance; }
    }

    public void Initialize(string appId, string secretKey, string userId)
    {
        this.appId = appId;
        this.secretKey = secretKey;
        this.userId = userId;
    }

    public string GetAppId()
    {
        return appId;
    }

    public string GetSecretKey()
    {
        return secretKey;
    }

    public string GetUserId()
    {
        return userId;
    }

    /// <summary>
    /// True once both app id and secret key are set
    /// </summary>
    public bool IsInitialized()
    {
        return !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(secretKey);
    }
}

public class OTOfferWallSettings : OTSettings<OTOfferWallSettings> { }

public class OTVideoRewardedSettings : OTSettings<OTVideoRewardedSettings> { }

public class OTNonIncentSettings : OTSettings<OTNonIncentSettings> { }

public class OTSurveySettings : OTSettings<OTSurveySettings> { }
