using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

public class UrlBuilder
{
    public static string URL = "www.brilalia.com";

    public static string BASE_URL = "https://www.brilalia.com/";

    /// <summary>
    /// Each path ends in '?' so that query parameters can be appended directly.
    /// </summary>
    public static string GET_OFFER_PATH = "api/?";
    public static string GET_OFFER_COUNT_PATH = "api/offers_count?";
    public static string GET_USER_INFO_PATH = "api/userinfo?";
    public static string SEND_IMPRESSIONS_PATH = "api/register_impression?";
    public static string GET_INIT_PATH = "api/app_init?";
    public static string GET_USER_CREDITS_PATH = "api/usertotals?";

    public static string OFFER_ID = "offer_id";

    public static string GetOffersUrl(SDKType sdkType, string deviceGeneration)
    {
        var secretKey = GetSecretKeyByType(sdkType);
        var appId = GetAppIdByType(sdkType);
        var userid = GetUserIdByType(sdkType);
        // These fixed fields go out with every offers request, and a null deviceGeneration still
        // yields a device= parameter because ConvertToGetString turns a null value into an empty
        // string.
        var offerEntity = new OfferEntity
        {
            userId = userid,
            appid = appId,
            secretKey = secretKey,
            country = "unknown",
            proxystop = 0,
            platform = "mobile",
            device = deviceGeneration,
            show_html_tags = "0",
            v = "2.5"
        };
        // For rewarded video the URL ends
        // ...&device=<deviceGeneration>&show_html_tags=0&v=2.5&ShowRewardedVideoOnly=1, while
        // offer-wall and survey requests get no suffix.
        var url = BASE_URL + GET_OFFER_PATH + ConvertToGetString(offerEntity);
        if (sdkType == SDKType.NON_INCENT_WALL)
        {
            url += "&payout_type=cpi";
        }
        else if (sdkType == SDKType.REWARDED_VIDEO)
        {
            url += "&ShowRewardedVideoOnly=1";
        }

        return url;
    }

    public static string GetUserInfoUrl()
    {
        var secretKey = OTOfferWallSettings.Instance.GetSecretKey();
        var appId = OTOfferWallSettings.Instance.GetAppId();
        var userId = OTOfferWallSettings.Instance.GetUserId();
        var infoEntity = new UserInfoEntity
        {
            secretkey = secretKey,
            USER_ID = userId,
            appid = appId
        };
        var url = BASE_URL + GET_USER_INFO_PATH + ConvertToGetString(infoEntity);

        return url;
    }

    public static string GetImpressionsUrl(string offerId, SDKType sdkType)
    {
        var secretKey = GetSecretKeyByType(sdkType);
        var appId = GetAppIdByType(sdkType);
        var userid = GetUserIdByType(sdkType);
        var infoEntity = new UserInfoEntity
        {
            secretkey = secretKey,
            USER_ID = userid,
            appid = appId
        };
        // offer_id is appended without encoding, and only for rewarded video; the other types send
        // the impression without an offer id.
        var url = BASE_URL + SEND_IMPRESSIONS_PATH + ConvertToGetString(infoEntity);
        if (sdkType == SDKType.REWARDED_VIDEO)
        {
            url += "&" + OFFER_ID + "=" + offerId;
        }

        return url;
    }

    /// <summary>
    /// Turns flat JSON into key=value pairs with URL-encoded values, for example {"a":"x y","b":1}
    /// gives a=x+y&amp;b=1.
    /// </summary>
    private static string ConvertToGetString(object entity)
    {
        // JObject.FromObject applies the JsonProperty names and keeps declaration order, and each
        // value, numbers included, is turned into a string before encoding, so proxystop 0 becomes
        // proxystop=0.
        return string.Join("&", JObject.FromObject(entity).Properties()
            .Select(property => property.Name + "=" + WebUtility.UrlEncode(property.Value.ToString())));
    }

    /// <summary>
    /// Builds the same entity as GetOffersUrl but against the count path, adding only the
    /// rewarded-video suffix.
    /// </summary>
    public static string GetOffersCountURL(SDKType sdkType, string deviceGeneration)
    {
        var secretKey = GetSecretKeyByType(sdkType);
        var appId = GetAppIdByType(sdkType);
        var userid = GetUserIdByType(sdkType);
        var offerEntity = new OfferEntity
        {
            userId = userid,
            appid = appId,
            secretKey = secretKey,
            country = "unknown",
            proxystop = 0,
            platform = "mobile",
            device = deviceGeneration,
            show_html_tags = "0",
            v = "2.5"
        };
        var url = BASE_URL + GET_OFFER_COUNT_PATH + ConvertToGetString(offerEntity);
        if (sdkType == SDKType.REWARDED_VIDEO)
        {
            url += "&ShowRewardedVideoOnly=1";
        }

        return url;
    }

    /// <summary>
    /// Returns only the fixed missing-report path; SendMissing sends the email, description, offer
    /// id and key as form fields.
    /// </summary>
    public static string GetPostMissingURL(string email, string description, string offerId,
        string secondaryKey)
    {
        var url = BASE_URL + "api/missing?";
        return url;
    }

    /// <summary>
    /// Parameters are joined without encoding, and tool goes out as its integer, so a tool of 2
    /// gives monetization_tool=2.
    /// </summary>
    public static string GetInitUrl(string secretKey, string appId, int tool)
    {
        return BASE_URL + GET_INIT_PATH +
               "platform=mobile" +
               "&secretkey=" + secretKey +
               "&appid=" + appId +
               "&monetization_tool=" + tool;
    }

    public static string GetCreditsUrl(SDKType type)
    {
        var secretKey = OTOfferWallSettings.Instance.GetSecretKey();
        var appId = OTOfferWallSettings.Instance.GetAppId();
        var userid = OTOfferWallSettings.Instance.GetUserId();
        // Only the user id is URL-encoded; the secret key and app id are inserted as they are.
        return BASE_URL + GET_USER_CREDITS_PATH +
               "secretkey=" + secretKey +
               "&appid=" + appId +
               "&USER_ID=" + WebUtility.UrlEncode(userid);
    }

    /// <summary>
    /// An SDKType outside the four cases returns null here and in the two lookups below, and
    /// ConvertToGetString then turns that null into an empty parameter.
    /// </summary>
    public static string GetSecretKeyByType(SDKType sdkType)
    {
        switch (sdkType)
        {
            case SDKType.OFFER_WALL:
                return OTOfferWallSettings.Instance.GetSecretKey();
            case SDKType.REWARDED_VIDEO:
                return OTVideoRewardedSettings.Instance.GetSecretKey();
            case SDKType.NON_INCENT_WALL:
                return OTNonIncentSettings.Instance.GetSecretKey();
            case SDKType.SURVEYS:
                return OTSurveySettings.Instance.GetSecretKey();
        }

        return null;
    }

    public static string GetAppIdByType(SDKType sdkType)
    {
        switch (sdkType)
        {
            case SDKType.OFFER_WALL:
                return OTOfferWallSettings.Instance.GetAppId();
            case SDKType.REWARDED_VIDEO:
                return OTVideoRewardedSettings.Instance.GetAppId();
            case SDKType.NON_INCENT_WALL:
                return OTNonIncentSettings.Instance.GetAppId();
            case SDKType.SURVEYS:
                return OTSurveySettings.Instance.GetAppId();
        }

        return null;
    }

    public static string GetUserIdByType(SDKType sdkType)
    {
        switch (sdkType)
        {
            case SDKType.OFFER_WALL:
                return OTOfferWallSettings.Instance.GetUserId();
            case SDKType.REWARDED_VIDEO:
                return OTVideoRewardedSettings.Instance.GetUserId();
            case SDKType.NON_INCENT_WALL:
                return OTNonIncentSettings.Instance.GetUserId();
            case SDKType.SURVEYS:
                return OTSurveySettings.Instance.GetUserId();
        }

        return null;
    }
}
