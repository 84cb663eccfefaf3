/*
 * Holds the JSON shapes exchanged with the server. Credit totals, error bodies and video counts
 * are read from responses. The entities marked with JsonProperty become query-string keys when
 * UrlBuilder flattens them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class AdCreditResult
{
    public Query query { get; set; }
    public Response response { get; set; }

    public class Query
    {
        public string pubid { get; set; }
        public string appid { get; set; }
        public string USER_ID { get; set; }
    }

    public class Result
    {
        /// <summary>
        /// Amounts arrive as strings, and RestClient.OnUserCredited runs float.Parse on the first
        /// result's new_amount and total_amount.
        /// </summary>
        public string total_amount { get; set; }
        public string new_amount { get; set; }
        public string last_request_date { get; set; }
    }

    public class Response
    {
        public string currency_name { get; set; }
        public List<Result> results { get; set; }
    }
}

/// <summary>
/// Unity's JsonUtility reads this class, and it binds public fields of serializable classes rather
/// than properties, so error_desc must stay a public field.
/// </summary>
[Serializable]
public class ErrClass
{
    public string error_desc;
}

public class MissingForm
{
    public string email { get; set; }
    public string description { get; set; }
    public string secToken { get; set; }
    public string pubId { get; set; }
    public string appId { get; set; }
    public long offerId { get; set; }
    public string username { get; set; }
}

public class OfferEntity
{
    /// <summary>
    /// Declaration order sets the parameter order in the query string, and the JsonProperty names
    /// set the keys, so userId goes out as USER_ID.
    /// </summary>
    [JsonProperty("USER_ID")] public string userId { get; set; }
    [JsonProperty("appid")] public string appid { get; set; }
    [JsonProperty("secretkey")] public string secretKey { get; set; }
    [JsonProperty("country")] public string country { get; set; }
    [JsonProperty("proxystop")] public int proxystop { get; set; }
    [JsonProperty("platform")] public string platform { get; set; }
    [JsonProperty("device")] public string device { get; set; }
    [JsonProperty("show_html_tags")] public string show_html_tags { get; set; }
    [JsonProperty("v")] public string v { get; set; }
}

public class UserInfoEntity
{
    [JsonProperty("secretkey")] public string secretkey { get; set; }
    [JsonProperty("USER_ID")] public string USER_ID { get; set; }
    [JsonProperty("appid")] public string appid { get; set; }
}

public class VideoCountEntity
{
    public Query query { get; set; }
    public Response response { get; set; }
    public string error { get; set; }

    public class Query
    {
        public string pubid { get; set; }
        /// <summary>
        /// appid is an int here, so it binds only to a JSON number or a numeric string.
        /// </summary>
        public int appid { get; set; }
        public string country { get; set; }
        public string platform { get; set; }
    }

    public class Response
    {
        public string currency_name { get; set; }
        public int offers_count { get; set; }
    }

    public class RootObject
    {
        public Query query { get; set; }
        public Response response { get; set; }
        public string error { get; set; }
    }
}
