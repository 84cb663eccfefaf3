using System;

/// <summary>
/// SDK Events Delegate
/// </summary>
public class DelegateController
{
    /// <summary>
    /// OfferWall init success delegate
    /// </summary>
    public Action InitSuccessOWAction;

    /// <summary>
    /// OfferWall init fail delegate
    /// </summary>
    public Action<string> InitFailOWAction;

    /// <summary>
    /// OfferWall on open event
    /// </summary>
    public Action OpenOWAction;

    /// <summary>
    /// OfferWall on close event
    /// </summary>
    public Action CloseOWAction;

    /// <summary>
    /// On Credit to user event
    /// </summary>
    public Action<float /*Credited*/, float /*Total Credited*/> CreditedOWAction;

    /// <summary>
    /// Rewarded Video Init success delegate
    /// </summary>
    public Action InitSuccessRVAction;

    /// <summary>
    /// Rewarded Video Init fails delegate
    /// </summary>
    public Action<string/*Error Message*/> InitFailRVAction;

    /// <summary>
    /// Rewarded Video Availability delegate
    /// </summary>
    public Action<bool/*Is Rewarded Video Available*/> RVAvailabilityChangedAction;

    /// <summary>
    /// Rewarded Video on reward event
    /// </summary>
    public Action<double/*Ammount reward*/> RewardedRVAction;

    /// <summary>
    /// Rewrded Video on start event
    /// </summary>
    public Action StartedRVAction;

    /// <summary>
    /// Non incent wall init success delegate
    /// </summary>
    public Action InitSuccessNIAction;

    /// <summary>
    /// Non incent wall init fail delegate
    /// </summary>
    public Action<string/*Error Message*/> InitFailNIAction;

    /// <summary>
    /// Non incent wall on open event
    /// </summary>
    public Action OpenNIAction;

    /// <summary>
    /// Non incent wall on close event
    /// </summary>
    public Action CloseNIAction;

    /// <summary>
    /// On get offers count delegate
    /// </summary>
    public Action GetOffersCountAction;


    /// <summary>
    /// Private constructor
    /// </summary>
    private DelegateController() { }

    /// <summary>
    /// Singleton Instance
    /// </summary>
    private static DelegateController instance;
    public static DelegateController Instance
    {
        get
        {
            // This creates the single instance on first access and returns the same one
            // afterwards. The constructor is private, so this is the only way to obtain it.
            if (instance == null)
            {
                instance = new DelegateController();
            }
            return instance;

        }
    }

    /// <summary>
    /// Start component
    /// </summary>
    public void Create()
    {
        // Each module is checked and started on its own, so any subset of the three can be active.
        // A module whose settings are not initialized is skipped without any failure callback.
        if (OTOfferWallSettings.Instance.IsInitialized())
        {
            InitializeSDKModule(SDKType.OFFER_WALL);
        }

        if (OTVideoRewardedSettings.Instance.IsInitialized())
        {
            InitializeSDKModule(SDKType.REWARDED_VIDEO);

            // This fires only when the rewarded video settings are initialized, straight after
            // that module's init request is issued. It does not wait for any init result. A
            // handler assigned after Create has run misses it.
            if (GetOffersCountAction != null)
            {
                GetOffersCountAction();
            }
        }

        if (OTNonIncentSettings.Instance.IsInitialized())
        {
            InitializeSDKModule(SDKType.NON_INCENT_WALL);
        }
    }

    /// <summary>
    /// Get secret and appip
    /// </summary>
    /// <param name="type"></param>
    protected void InitializeSDKModule(SDKType type)
    {
        // Both stay null unless the switch below matches a case.
        string appId = null;
        string secretKey = null;
        switch (type)
        {
            case SDKType.OFFER_WALL:
                appId = OTOfferWallSettings.Instance.GetAppId();
                secretKey = OTOfferWallSettings.Instance.GetSecretKey();
                break;
            case SDKType.REWARDED_VIDEO:
                appId = OTVideoRewardedSettings.Instance.GetAppId();
                secretKey = OTVideoRewardedSettings.Instance.GetSecretKey();
                break;
            case SDKType.NON_INCENT_WALL:
                appId = OTNonIncentSettings.Instance.GetAppId();
                secretKey = OTNonIncentSettings.Instance.GetSecretKey();
                break;
            case SDKType.SURVEYS:
                appId = OTSurveySettings.Instance.GetAppId();
                secretKey = OTSurveySettings.Instance.GetSecretKey();
                break;
        }

        // The enum's numeric value is what gets sent, so reordering or renumbering SDKType members
        // changes the request. The secret key goes first and the app id second. A type with no
        // matching case sends both as null.
        RestClient.Instance.GetInitToolStatus(secretKey, appId, (int)type);
    }

    /// <summary>
    /// Offerwall event success trigger
    /// </summary>
    public void OnInitSucessOfferWall()
    {
        // With no subscriber the event is dropped, not held for later, so handlers must be in
        // place before the matching module reports back. Every trigger below follows this rule.
        if (InitSuccessOWAction != null)
        {
            InitSuccessOWAction();
        }
    }

    /// <summary>
    /// Offerwall event fail trigger
    /// </summary>
    /// <param name="errorMessage"></param>
    public void OnInitFailOfferWall(string errorMessage)
    {
        if (InitFailOWAction != null)
        {
            InitFailOWAction(errorMessage);
        }
    }

    /// <summary>
    /// Offerwall event on credit trigger
    /// </summary>
    /// <param name="credits"></param>
    /// <param name="totalCredits"></param>
    public void OnOfferWallCredited(float credits, float totalCredits)
    {
        if (CreditedOWAction != null)
        {
            // The first value is the amount granted this time. The second is the running total as
            // reported. Neither is summed here.
            CreditedOWAction(credits, totalCredits);
        }
    }

    /// <summary>
    /// Offerwall event on close trigger
    /// </summary>
    public void OnCloseOfferWall()
    {
        if (CloseOWAction != null)
        {
            CloseOWAction();
        }
    }

    /// <summary>
    /// Offerwall event on open trigger
    /// </summary>
    public void OnOpenOfferWall()
    {
        if (OpenOWAction != null)
        {
            OpenOWAction();
        }
    }

    /// <summary>
    /// Rewarded Video event success trigger
    /// </summary>
    public void OnInitSucessRewardedVideo()
    {
        if (InitSuccessRVAction != null)
        {
            InitSuccessRVAction();
        }
    }

    /// <summary>
    /// Rewarded Video event fail trigger
    /// </summary>
    /// <param name="errorMessage"></param>
    public void OnInitFailRewardedVideo(string errorMessage)
    {
        if (InitFailRVAction != null)
        {
            InitFailRVAction(errorMessage);
        }
    }

    /// <summary>
    /// Rewarded Video event on availability changed
    /// </summary>
    /// <param name="isAvailable"></param>
    public void OnRVAvailabilityChanged(bool isAvailable)
    {
        if (RVAvailabilityChangedAction != null)
        {
            // This passes on every change, including false, so the game can hide its video button
            // when no video is available.
            RVAvailabilityChangedAction(isAvailable);
        }
    }

    /// <summary>
    /// Rewarded Video event on rewarded
    /// </summary>
    /// <param name="amount"></param>
    public void OnVideoRewarded(double amount)
    {
        if (RewardedRVAction != null)
        {
            // The amount is passed through unchanged as a double, unlike offer wall credits, which
            // are floats.
            RewardedRVAction(amount);
        }
    }

    /// <summary>
    /// Rewarded Video event on start
    /// </summary>
    public void OnVideoStarted()
    {
        if (StartedRVAction != null)
        {
            StartedRVAction();
        }
    }

    /// <summary>
    /// Non incent wall event success trigger
    /// </summary>
    public void OnInitSucessNonIncentWall()
    {
        if (InitSuccessNIAction != null)
        {
            InitSuccessNIAction();
        }
    }

    /// <summary>
    /// Non incent wall event fail trigger
    /// </summary>
    /// <param name="errorMessage"></param>
    public void OnInitFailNonIncentWall(string errorMessage)
    {
        if (InitFailNIAction != null)
        {
            InitFailNIAction(errorMessage);
        }
    }

    /// <summary>
    /// Non incent wall close trigger
    /// </summary>
    public void OnCloseNonIncentWall()
    {
        if (CloseNIAction != null)
        {
            CloseNIAction();
        }
    }

    /// <summary>
    /// Non incent wall open trigger
    /// </summary>
    public void OnOpenNonIncentWall()
    {
        if (OpenNIAction != null)
        {
            OpenNIAction();
        }
    }
}
