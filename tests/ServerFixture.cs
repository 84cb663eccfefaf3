using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The ad API's stand-in, started in the tests' process on a loopback port
/// </summary>
public class ServerFixture
{
    public readonly OfferServer Server = new OfferServer();
    public readonly string BaseUrl;

    public ServerFixture()
    {
        BaseUrl = Server.Start("http://127.0.0.1:0").Urls.First() + "/";
    }

    /// <summary>
    /// Points the SDK at the stand-in's apps 101 (offer wall, rewarded video) and 202 (non-incent
    /// wall), and adds RestClient as the example does
    /// </summary>
    public RestClient StartClient()
    {
        UrlBuilder.BASE_URL = BaseUrl;
        OTOfferWallSettings.Instance.Initialize("101", "k101-demo", "player1");
        OTVideoRewardedSettings.Instance.Initialize("101", "k101-demo", "player1");
        OTNonIncentSettings.Instance.Initialize("202", "k202-demo", "player2");
        return new GameObject("RestClient").AddComponent<RestClient>();
    }
}
