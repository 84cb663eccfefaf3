/*
 * Runs the SDK's HTTP calls from one MonoBehaviour. Each public request method builds a WWW from a
 * UrlBuilder URL or a form and starts the WaitForRequest coroutine. That coroutine routes the body
 * to a success Action, or the error text to an error Action. Awake stores the instance and
 * attaches the built-in handlers, which parse bodies and report to DelegateController, and
 * OnDestroy detaches them. ShowLoaderAction and HideLoaderAction bracket user-visible requests.
 * Requests completed before Awake runs reach no built-in handler.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Newtonsoft.Json;

public class RestClient : MonoBehaviour
{
    /// <summary>
    /// Each success Action receives the raw response body, and outside code may add further
    /// handlers alongside the ones attached in Awake.
    /// </summary>
    public Action<string> GetUserInfoAction;
    public Action<string> GetOffersAction;
    public Action<string> MissingAction;
    public Action<string> UserCreditedAction;
    public Action<string> GetOffersCountAction;
    public Action<string> GetVideoOfferAction;
    public Action<string> InitSuccessOWAction;
    public Action<string> InitSuccessVRAction;
    public Action<string> InitSuccessNIAction;
    public Action<string> InitSuccessSVAction;

    public Action<string> GetUserInfoActionErr;
    public Action<string> GetOffersActionErr;
    public Action<string> MissingActionErr;
    public Action<string> UserCreditedActionErr;
    public Action<string> GetOffersCountActionErr;
    public Action<string> GetVideoOfferActionErr;
    public Action<string> InitSuccessOWActionErr;
    public Action<string> InitSuccessVRActionErr;
    public Action<string> InitSuccessNIActionErr;
    public Action<string> InitSuccessSVActionErr;

    /// <summary>
    /// Receives the offers already deserialized by OnGetVideoOfferAction.
    /// </summary>
    public Action<OffersResponse> GetVideoOffersParseAction;

    public Action ShowLoaderAction;
    public Action HideLoaderAction;

    /// <summary>
    /// Awake sets this, so with several components alive Instance points at the one that woke last.
    /// </summary>
    private static RestClient _instance;

    public static RestClient Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;

        GetUserInfoAction += OnGetUserInfoAction;
        GetOffersAction += OnGetOffersAction;
        MissingAction += OnMissingCoinsAction;
        UserCreditedAction += OnUserCredited;
        GetOffersCountAction += OnGetOffersCountAction;
        GetVideoOfferAction += OnGetVideoOfferAction;

        InitSuccessOWAction += OnInitOWSuccess;
        InitSuccessOWActionErr += OnInitOWFail;

        InitSuccessVRAction += OnInitVRSuccess;
        InitSuccessVRActionErr += OnInitVRFail;

        InitSuccessNIAction += OnInitNISuccess;
        InitSuccessNIActionErr += OnInitNIFail;

        InitSuccessSVAction += OnInitSVSuccess;
        InitSuccessSVActionErr += OnInitSVFail;
    }

    /// <summary>
    /// Removal matches delegates by target and method, so each -= here undoes the matching += from
    /// Awake.
    /// </summary>
    void OnDestroy()
    {
        GetUserInfoAction -= OnGetUserInfoAction;
        GetOffersAction -= OnGetOffersAction;
        MissingAction -= OnMissingCoinsAction;
        UserCreditedAction -= OnUserCredited;
        GetOffersCountAction -= OnGetOffersCountAction;
        GetVideoOfferAction -= OnGetVideoOfferAction;

        InitSuccessOWAction -= OnInitOWSuccess;
        InitSuccessOWActionErr -= OnInitOWFail;

        InitSuccessVRAction -= OnInitVRSuccess;
        InitSuccessVRActionErr -= OnInitVRFail;

        InitSuccessNIAction -= OnInitNISuccess;
        InitSuccessNIActionErr -= OnInitNIFail;

        InitSuccessSVAction -= OnInitSVSuccess;
        InitSuccessSVActionErr -= OnInitSVFail;
    }

    public void OnGetOffersAction(string response)
    {
        CallHideLoader();
    }

    /// <summary>
    /// The loader is hidden first; if the body is not valid offers JSON, DeserializeObject throws
    /// and the parse action is never called.
    /// </summary>
    public void OnGetVideoOfferAction(string response)
    {
        CallHideLoader();
        OffersResponse offersResponse = JsonConvert.DeserializeObject<OffersResponse>(response);
        if (GetVideoOffersParseAction != null)
        {
            GetVideoOffersParseAction(offersResponse);
        }
    }

    public void OnGetOffersCountAction(string response)
    {
        var parse = JsonConvert.DeserializeObject<VideoCountEntity>(response);
        // Only a positive count reports availability: 3 offers calls
        // OnRVAvailabilityChanged(true), while 0 does nothing and sends no false.
        if (parse.response.offers_count > 0)
        {
            DelegateController.Instance.OnRVAvailabilityChanged(true);
        }
    }

    public void OnGetUserInfoAction(string response)
    {
        CallHideLoader();
    }

    public void OnMissingCoinsAction(string response)
    {
    }

    public void OnInitOWSuccess(string response)
    {
        // A body that passed WaitForRequest but mentions error_desc is still treated as a failure,
        // and its error_desc text is passed on.
        if (response.Contains("error_desc"))
        {
            var errClass = JsonUtility.FromJson<ErrClass>(response);
            DelegateController.Instance.OnInitFailOfferWall(errClass.error_desc);
        }
        else
        {
            DelegateController.Instance.OnInitSucessOfferWall();
        }
    }

    /// <summary>
    /// Gets either the transport error or the body containing the error marker, as WaitForRequest
    /// passes it.
    /// </summary>
    public void OnInitOWFail(string response)
    {
        DelegateController.Instance.OnInitFailOfferWall(response);
    }

    public void OnInitVRSuccess(string response)
    {
        if (response.Contains("error_desc"))
        {
            var errClass = JsonUtility.FromJson<ErrClass>(response);
            DelegateController.Instance.OnInitFailRewardedVideo(errClass.error_desc);
        }
        else
        {
            DelegateController.Instance.OnInitSucessRewardedVideo();
        }
    }

    public void OnInitVRFail(string response)
    {
        DelegateController.Instance.OnInitFailRewardedVideo(response);
    }

    public void OnInitNISuccess(string response)
    {
        if (response.Contains("error_desc"))
        {
            var errClass = JsonUtility.FromJson<ErrClass>(response);
            DelegateController.Instance.OnInitFailNonIncentWall(errClass.error_desc);
        }
        else
        {
            DelegateController.Instance.OnInitSucessNonIncentWall();
        }
    }

    public void OnInitNIFail(string response)
    {
        Debug.Log("OnInitFail: " + response);
        DelegateController.Instance.OnInitFailNonIncentWall(response);
    }

    public void OnInitSVSuccess(string response)
    {
        if (response.Contains("error_desc"))
        {
            var errClass = JsonUtility.FromJson<ErrClass>(response);
            DelegateController.Instance.OnInitFailNonIncentWall(errClass.error_desc);
        }
        else
        {
            DelegateController.Instance.OnInitSucessNonIncentWall();
        }
    }

    public void OnInitSVFail(string response)
    {
        Debug.Log("OnInitFail: " + response);
        DelegateController.Instance.OnInitFailNonIncentWall(response);
    }

    public void OnUserCredited(string response)
    {
        // Bodies mentioning error_desc are dropped with no callback either way.
        if (!response.Contains("error_desc"))
        {
            AdCreditResult adCreditResult = JsonConvert.DeserializeObject<AdCreditResult>(response);
            // Only the first result is read, and both amounts must be numeric strings: new_amount
            // "5" and total_amount "120" report 5f and 120f, while an empty results list throws.
            var newAmount = float.Parse(adCreditResult.response.results[0].new_amount);
            var totalEarned = float.Parse(adCreditResult.response.results[0].total_amount);
            DelegateController.Instance.OnOfferWallCredited(newAmount, totalEarned);
        }
    }

    /// <summary>
    /// The loader is hidden by OnGetOffersAction on success or by WaitForRequest on error.
    /// </summary>
    public void GetOffers(SDKType sdkType, string deviceGeneration)
    {
        CallShowLoader();
        var getOffersRequest = new WWW(UrlBuilder.GetOffersUrl(sdkType, deviceGeneration));
        StartCoroutine(WaitForRequest(getOffersRequest, GetOffersAction, GetOffersActionErr));
    }

    /// <summary>
    /// Uses the same URL as GetOffers; only the actions differ, so the body is parsed into
    /// OffersResponse and forwarded.
    /// </summary>
    public void GetVideoOffers(SDKType sdkType, string deviceGeneration)
    {
        CallShowLoader();
        var getVideoOffersRequest = new WWW(UrlBuilder.GetOffersUrl(sdkType, deviceGeneration));
        StartCoroutine(WaitForRequest(getVideoOffersRequest, GetVideoOfferAction, GetVideoOfferActionErr));
    }

    public void GetUserInfo()
    {
        CallShowLoader();
        var getUserInfoRequest = new WWW(UrlBuilder.GetUserInfoUrl());
        StartCoroutine(WaitForRequest(getUserInfoRequest, GetUserInfoAction, GetUserInfoActionErr));
    }

    /// <summary>
    /// Fire-and-forget: no actions are passed, so the body is discarded and an error only hides the
    /// loader.
    /// </summary>
    public void SendImpressions(string offerId, SDKType sdkType)
    {
        var sendImpressionsRequest = new WWW(UrlBuilder.GetImpressionsUrl(offerId, sdkType));
        StartCoroutine(WaitForRequest(sendImpressionsRequest, null, null));
    }

    public void SendMissing(string email, string description, string offerId, string secondaryKey,
        List<Texture2D> textures)
    {
        // With no screenshots nothing is sent, and the loader is not shown.
        if (textures.Count > 0)
        {
            CallShowLoader();
            var app = OTOfferWallSettings.Instance.GetAppId();
            var userid = OTOfferWallSettings.Instance.GetUserId();
            // The URL is the fixed missing-report path, and every value travels in the form fields
            // below.
            var url = UrlBuilder.GetPostMissingURL(email, description, offerId, secondaryKey);
            WWWForm form = new WWWForm();
            form.headers["User-Agent"] = "BrilaLiaAndroidSdk";
            form.AddField("wU", secondaryKey);
            form.AddField("app_id", app);
            form.AddField("offer_id", offerId);
            form.AddField("username", userid);
            form.AddField("email", email);
            form.AddField("description", description);

            // Each screenshot is PNG-encoded under the shared field photo_files[], so two textures
            // are sent as photo_file0 and photo_file1.
            for (int i = 0; i < textures.Count; i++)
            {
                form.AddBinaryData("photo_files[]", textures[i].EncodeToPNG(), "photo_file" + i, "image/png");
            }

            WWW sendTicketRequest = new WWW(url, form);
            StartCoroutine(WaitForRequest(sendTicketRequest, MissingAction, MissingActionErr));
        }
    }

    /// <summary>
    /// Posts an event to api/log_event with the offer-wall app and user ids; like SendImpressions,
    /// it ignores the response.
    /// </summary>
    public void SendEvent(string offerId, string eventName)
    {
        var app = OTOfferWallSettings.Instance.GetAppId();
        var userId = OTOfferWallSettings.Instance.GetUserId();
        var url = UrlBuilder.BASE_URL + "api/log_event";
        WWWForm form = new WWWForm();
        form.headers["User-Agent"] = "BrilaLiaAndroidSdk";
        form.AddField("app_id", app);
        form.AddField("offer_id", offerId);
        form.AddField("pub_id", "");
        form.AddField("pub_user_id", userId);
        form.AddField("event_name", eventName);

        WWW sendParams = new WWW(url, form);
        StartCoroutine(WaitForRequest(sendParams, null, null));
    }

    public void GetInitToolStatus(string secretKey, string appId, int tool)
    {
        WWW initRequest = new WWW(UrlBuilder.GetInitUrl(secretKey, appId, tool));

        // The OW actions are the default, so a tool value that matches none of the four SDKType
        // cases below still reports through the offer-wall handlers.
        Action<string> SuccessAction = InitSuccessOWAction;
        Action<string> FailAction = InitSuccessOWActionErr;

        var sdkType = (SDKType) tool;
        switch (sdkType)
        {
            case SDKType.OFFER_WALL:
                SuccessAction = InitSuccessOWAction;
                FailAction = InitSuccessOWActionErr;
                break;
            case SDKType.REWARDED_VIDEO:
                SuccessAction = InitSuccessVRAction;
                FailAction = InitSuccessVRActionErr;
                break;
            case SDKType.NON_INCENT_WALL:
                SuccessAction = InitSuccessNIAction;
                FailAction = InitSuccessNIActionErr;
                break;
            case SDKType.SURVEYS:
                SuccessAction = InitSuccessSVAction;
                FailAction = InitSuccessSVActionErr;
                break;
        }

        StartCoroutine(WaitForRequest(initRequest, SuccessAction, FailAction));
    }

    public void GetOffersCount(string deviceGeneration)
    {
        // The count always asks about rewarded video, which matches OnGetOffersCountAction
        // reporting rewarded-video availability.
        var getCountRequest = new WWW(UrlBuilder.GetOffersCountURL(SDKType.REWARDED_VIDEO, deviceGeneration));
        StartCoroutine(WaitForRequest(getCountRequest, GetOffersCountAction, GetOffersCountActionErr));
    }

    public void GetTotalCredits()
    {
        // The result goes to OnUserCredited, which parses the first totals entry, and no loader is
        // shown.
        var getCreditsRequest = new WWW(UrlBuilder.GetCreditsUrl(SDKType.OFFER_WALL));
        StartCoroutine(WaitForRequest(getCreditsRequest, UserCreditedAction, UserCreditedActionErr));
    }

    private IEnumerator WaitForRequest(WWW www, Action<string> OnComplete, Action<string> OnError)
    {
        yield return www;

        // Success needs both no transport error and no "error x042" marker in the body, so a body
        // with the marker takes the error path even though the request itself succeeded.
        if (www.error == null && !www.text.Contains("error x042"))
        {
            if (OnComplete != null)
            {
                OnComplete(www.text);
            }
        }
        else
        {
            // The loader is hidden on every error, whether or not an error handler exists, while
            // on success hiding is left to the handler.
            CallHideLoader();
            if (OnError != null)
            {
                if (www.error != null)
                {
                    OnError(www.error);
                }
                else if (www.text.Contains("error x042"))
                {
                    OnError(www.text);
                }
            }
        }
    }

    /// <summary>
    /// Starts from a new form's header dictionary and adds three fixed entries.
    /// </summary>
    private Dictionary<string, string> GetParseHeaders()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> headers = form.headers;
        headers["application-id"] = "YOUR_APPLICATION_ID";
        headers["secret-key"] = "YOUR_SECRET_KEY";
        headers["application-type"] = "REST";

        return headers;
    }

    /// <summary>
    /// The null checks let the loader actions stay unassigned, for example when no UI has
    /// subscribed.
    /// </summary>
    private void CallShowLoader()
    {
        if (ShowLoaderAction != null)
        {
            ShowLoaderAction();
        }
    }

    private void CallHideLoader()
    {
        if (HideLoaderAction != null)
        {
            HideLoaderAction();
        }
    }
}
