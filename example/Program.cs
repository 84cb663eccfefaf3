using System;
using UnityEngine;

/// <summary>
/// Does the game's part: fills the module settings, adds RestClient to a GameObject, sets the
/// callbacks and starts the SDK against the server at the given URL.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        UrlBuilder.BASE_URL = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
        OTOfferWallSettings.Instance.Initialize("101", "k101-demo", "player1");
        OTVideoRewardedSettings.Instance.Initialize("101", "k101-demo", "player1");
        OTNonIncentSettings.Instance.Initialize("202", "k202-demo", "player2");
        new GameObject("RestClient").AddComponent<RestClient>();

        var sdk = DelegateController.Instance;
        sdk.InitSuccessOWAction = () => Console.WriteLine("Offer wall: init success");
        sdk.InitFailOWAction = error => Console.WriteLine("Offer wall: init failed: " + error);
        sdk.InitSuccessRVAction = () => Console.WriteLine("Rewarded video: init success");
        sdk.InitFailRVAction = error => Console.WriteLine("Rewarded video: init failed: " + error);
        sdk.InitSuccessNIAction = () => Console.WriteLine("Non-incent wall: init success");
        sdk.InitFailNIAction = error => Console.WriteLine("Non-incent wall: init failed: " + error);
        sdk.GetOffersCountAction = () => RestClient.Instance.GetOffersCount("android");
        sdk.RVAvailabilityChangedAction = available => Console.WriteLine("Rewarded video available: " + available);
        sdk.Create();
    }
}
