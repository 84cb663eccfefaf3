/*
 * Drives RestClient against the OfferServer that ServerFixture starts once for this class,
 * checking each call's callback, the loader actions and what the server recorded. xUnit builds a
 * new instance for each test, so the constructor's StartClient resets BASE_URL and the three
 * modules' settings and adds a fresh RestClient, undoing tests that break them. The server's
 * impressions, posts and previous totals last across tests, so assertions read the last entry, not
 * counts.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class RestClientTests : IClassFixture<ServerFixture>
{
    private readonly OfferServer server;
    private readonly RestClient client;
    /// <summary>
    /// Records "show" and "hide" in call order, so a test can check that the loader was shown once
    /// and hidden after the reply.
    /// </summary>
    private readonly List<string> loader = new List<string>();

    public RestClientTests(ServerFixture fixture)
    {
        server = fixture.Server;
        client = fixture.StartClient();
        client.ShowLoaderAction = () => loader.Add("show");
        client.HideLoaderAction = () => loader.Add("hide");
    }

    [Fact]
    public void GetOffersHandsOnTheOffersAndHidesTheLoader()
    {
        string offers = null;
        client.GetOffersAction += response => offers = response;
        client.GetOffers(SDKType.OFFER_WALL, "android");
        // 4 is every offer the server holds: the offer wall URL adds neither payout_type nor
        // ShowRewardedVideoOnly, so the server filters none out.
        Assert.Equal(4, JsonConvert.DeserializeObject<OffersResponse>(offers).response.offers.Count);
        Assert.Equal(new[] { "show", "hide" }, loader);
    }

    [Fact]
    public void GetVideoOffersParsesOnlyTheVideoOffers()
    {
        OffersResponse parsed = null;
        client.GetVideoOffersParseAction = response => parsed = response;
        client.GetVideoOffers(SDKType.REWARDED_VIDEO, "android");
        // The rewarded video URL ends with ShowRewardedVideoOnly=1, so the server keeps only
        // offers that have a video_url, here 2 and 3.
        Assert.Equal(new[] { "2", "3" }, parsed.response.offers.Select(offer => offer.offer_id));
    }

    [Fact]
    public void GetOffersCountMakesRewardedVideoAvailable()
    {
        bool? available = null;
        // The result comes back through the DelegateController singleton, not through a RestClient
        // action, and this handler stays set after the test.
        DelegateController.Instance.RVAvailabilityChangedAction = value => available = value;
        client.GetOffersCount("android");
        Assert.True(available);
    }

    [Fact]
    public void GetUserInfoHandsOnTheUsersRecords()
    {
        string info = null;
        client.GetUserInfoAction += response => info = response;
        client.GetUserInfo();
        var results = JsonConvert.DeserializeObject<UserInfoResponse>(info).response.results;
        // These are app 101's records for player1, the offer wall settings' user, and the server
        // passes their sec_token values through unchanged.
        Assert.Equal(new[] { "t-101-1", "t-101-2" }, results.Select(result => result.sec_token));
    }

    [Fact]
    public void GetTotalCreditsReportsTheNewAndTheTotalAmount()
    {
        var credits = new List<(float, float)>();
        DelegateController.Instance.CreditedOWAction = (credited, total) => credits.Add((credited, total));
        client.GetTotalCredits();
        client.GetTotalCredits();
        // The server keeps the previous total for each app and user. The first call gives new 70 -
        // 0 = 70, and the second, with nothing completed in between, gives 70 - 70 = 0. Each pair
        // is (credited, total), from new_amount and total_amount.
        Assert.Equal(new[] { (70f, 70f), (0f, 70f) }, credits);
    }

    [Fact]
    public void ImpressionsAndEventsReachTheServer()
    {
        client.SendImpressions("2", SDKType.REWARDED_VIDEO);
        client.SendEvent("2", "video_started");
        // Only rewarded video impressions carry offer_id, and it comes last in the query.
        Assert.EndsWith("&offer_id=2", server.Impressions.Last());
        var posted = server.Posts.Last();
        // app_id, pub_user_id and event_name are multipart form fields, so the server's Record
        // reads them from the body, not from the query.
        Assert.Equal(("/api/log_event", "101", "player1", "video_started"),
            (posted["path"], posted["app_id"], posted["pub_user_id"], posted["event_name"]));
    }

    [Fact]
    public void SendMissingPostsBothScreenshotsWithTheFields()
    {
        string reply = null;
        client.MissingAction += response => reply = response;
        var screenshots = new List<Texture2D> { new Texture2D(4, 4), new Texture2D(8, 2) };
        client.SendMissing("a@b.c", "no coins", "3", "t-101-2", screenshots);
        var posted = server.Posts.Last();
        Assert.Equal(("/api/missing", "t-101-2", "101", "3", "player1", "a@b.c", "no coins"),
            (posted["path"], posted["wU"], posted["app_id"], posted["offer_id"], posted["username"], posted["email"], posted["description"]));
        // The server writes files as the count, then name:length for each file. The expected
        // lengths come from encoding the same textures again, which gives the same bytes because
        // the stub's PNG depends only on the size.
        Assert.Equal("2 photo_file0:" + screenshots[0].EncodeToPNG().Length + " photo_file1:" + screenshots[1].EncodeToPNG().Length,
            posted["files"]);
        // The server answers with the fields it recorded, and MissingAction gets that body
        // unparsed.
        Assert.Equal(posted, JsonConvert.DeserializeObject<Dictionary<string, string>>(reply));
    }

    [Fact]
    public void SendMissingWithoutScreenshotsSendsNothing()
    {
        var posts = server.Posts.Count;
        client.SendMissing("a@b.c", "no coins", "3", "t-101-2", new List<Texture2D>());
        // With an empty screenshot list, SendMissing returns before any request and before the
        // loader is shown.
        Assert.Equal(posts, server.Posts.Count);
        Assert.Empty(loader);
    }

    [Fact]
    public void RefusalBodyReachesTheErrorCallbackAndHidesTheLoader()
    {
        OTOfferWallSettings.Instance.Initialize("101", "wrong", "player1");
        string error = null;
        client.GetUserInfoActionErr = response => error = response;
        client.GetUserInfo();
        // A refusal is a 200 reply with an error body, yet RestClient routes it to the error
        // callback, whole and unparsed.
        Assert.Equal("{\"error\":\"error x042 wrong secret key\"}", error);
        Assert.Equal(new[] { "show", "hide" }, loader);
    }

    [Fact]
    public void ServerNotRunningGivesTheTransportError()
    {
        // Nothing listens on loopback port 1, so the send throws and its message becomes the
        // error. The next test's constructor restores BASE_URL.
        UrlBuilder.BASE_URL = "http://127.0.0.1:1/";
        string error = null;
        client.GetOffersActionErr = response => error = response;
        client.GetOffers(SDKType.OFFER_WALL, "android");
        Assert.Contains("Connection refused", error);
    }
}
