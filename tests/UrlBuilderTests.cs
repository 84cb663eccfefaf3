/*
 * Checks the URLs that UrlBuilder makes from BASE_URL and each module's settings. The constructor
 * gives each module distinct ids, keys and users, so each assertion shows which module's settings
 * a URL took.
 */
using Xunit;

public class UrlBuilderTests
{
    /// <summary>
    /// The tail that the offers URL carries for every module. Non-incent then adds payout_type=cpi,
    /// and rewarded video adds ShowRewardedVideoOnly=1.
    /// </summary>
    private const string Query = "&country=unknown&proxystop=0&platform=mobile&device=android&show_html_tags=0&v=2.5";

    public UrlBuilderTests()
    {
        UrlBuilder.BASE_URL = "http://127.0.0.1:5080/";
        OTOfferWallSettings.Instance.Initialize("1", "ow-key", "ow-user");
        OTVideoRewardedSettings.Instance.Initialize("2", "rv-key", "rv-user");
        OTNonIncentSettings.Instance.Initialize("3", "ni-key", "ni-user");
    }

    [Fact]
    public void OffersUrlTakesEachModulesSettingsAndTail()
    {
        Assert.Equal("http://127.0.0.1:5080/api/?USER_ID=ow-user&appid=1&secretkey=ow-key" + Query,
            UrlBuilder.GetOffersUrl(SDKType.OFFER_WALL, "android"));
        Assert.Equal("http://127.0.0.1:5080/api/?USER_ID=ni-user&appid=3&secretkey=ni-key" + Query + "&payout_type=cpi",
            UrlBuilder.GetOffersUrl(SDKType.NON_INCENT_WALL, "android"));
        Assert.Equal("http://127.0.0.1:5080/api/?USER_ID=rv-user&appid=2&secretkey=rv-key" + Query + "&ShowRewardedVideoOnly=1",
            UrlBuilder.GetOffersUrl(SDKType.REWARDED_VIDEO, "android"));
    }

    [Fact]
    public void OfferIdGoesOnlyOnRewardedVideoImpressions()
    {
        // Impression URLs put secretkey before USER_ID, unlike offers URLs, and take offer_id only
        // for rewarded video, so the offer wall's 7 is dropped.
        Assert.Equal("http://127.0.0.1:5080/api/register_impression?secretkey=rv-key&USER_ID=rv-user&appid=2&offer_id=7",
            UrlBuilder.GetImpressionsUrl("7", SDKType.REWARDED_VIDEO));
        Assert.Equal("http://127.0.0.1:5080/api/register_impression?secretkey=ow-key&USER_ID=ow-user&appid=1",
            UrlBuilder.GetImpressionsUrl("7", SDKType.OFFER_WALL));
    }

    [Fact]
    public void UserAndDeviceValuesAreEncoded()
    {
        OTOfferWallSettings.Instance.Initialize("1", "ow-key", "a b&c=d:e,f");
        // Values are form-encoded: a space becomes +, and &, =, : and , become %26, %3D, %3A and
        // %2C, so each value stays one query field.
        Assert.Contains("?USER_ID=a+b%26c%3Dd%3Ae%2Cf&appid=1&", UrlBuilder.GetOffersUrl(SDKType.OFFER_WALL, "x&y"));
        Assert.Contains("&device=x%26y&", UrlBuilder.GetOffersUrl(SDKType.OFFER_WALL, "x&y"));
        // The credits URL puts USER_ID last.
        Assert.EndsWith("&USER_ID=a+b%26c%3Dd%3Ae%2Cf", UrlBuilder.GetCreditsUrl(SDKType.OFFER_WALL));
    }
}
