/*
 * Checks DelegateController.Create and the init callbacks against the fixture's server. Each
 * handler appends a tag to events, so a test can compare the order of the reports and the reason
 * given. GetOffersCountAction is cleared so that a handler left by another class is not called.
 */
using System.Collections.Generic;
using Xunit;

public class StartTests : IClassFixture<ServerFixture>
{
    private readonly List<string> events = new List<string>();

    public StartTests(ServerFixture server)
    {
        server.StartClient();
        var sdk = DelegateController.Instance;
        sdk.InitSuccessOWAction = () => events.Add("OW ok");
        sdk.InitFailOWAction = error => events.Add("OW fail: " + error);
        sdk.InitSuccessRVAction = () => events.Add("RV ok");
        sdk.InitFailRVAction = error => events.Add("RV fail: " + error);
        sdk.InitSuccessNIAction = () => events.Add("NI ok");
        sdk.InitFailNIAction = error => events.Add("NI fail: " + error);
        sdk.GetOffersCountAction = null;
    }

    [Fact]
    public void CreateReportsInitSuccessForEachModule()
    {
        DelegateController.Instance.Create();
        Assert.Equal(new[] { "OW ok", "RV ok", "NI ok" }, events);
    }

    [Fact]
    public void WrongSecretKeyFailsThatModuleWithTheServersReason()
    {
        OTVideoRewardedSettings.Instance.Initialize("101", "wrong", "player1");
        DelegateController.Instance.Create();
        // The reason is the app_init reply's error_desc, which lacks the "error x042" prefix that
        // MapApp adds on the other paths.
        Assert.Equal(new[] { "OW ok", "RV fail: wrong secret key", "NI ok" }, events);
    }

    [Fact]
    public void ModuleWithEmptyAppIdIsSkipped()
    {
        OTOfferWallSettings.Instance.Initialize("", "k101-demo", "player1");
        DelegateController.Instance.Create();
        // IsInitialized needs a non-empty app id and secret key, so the offer wall is not
        // initialised and reports through neither of its callbacks.
        Assert.Equal(new[] { "RV ok", "NI ok" }, events);
    }

    [Fact]
    public void SurveysReportThroughTheNonIncentCallbacks()
    {
        // SURVEYS, value 3, goes as monetization_tool, and its results arrive through the NI
        // callbacks. The third call goes to a port with no listener, so its reason is the
        // transport's message.
        RestClient.Instance.GetInitToolStatus("k101-demo", "101", (int) SDKType.SURVEYS);
        RestClient.Instance.GetInitToolStatus("wrong", "101", (int) SDKType.SURVEYS);
        UrlBuilder.BASE_URL = "http://127.0.0.1:1/";
        RestClient.Instance.GetInitToolStatus("k101-demo", "101", (int) SDKType.SURVEYS);
        Assert.Equal(new[] { "NI ok", "NI fail: wrong secret key" }, events.GetRange(0, 2));
        Assert.StartsWith("NI fail: Connection refused", events[2]);
    }
}
