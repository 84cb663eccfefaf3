/*
 * Describes the user-info JSON body for Newtonsoft deserialization: the echoed query, plus a
 * response with a currency name and a list of results. Each result holds one offer's timestamp,
 * name, id, payout, amount, click_status and sec_token as strings.
 */
using System.Collections.Generic;

public class UserInfoResponse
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
        public string timestamp { get; set; }
        public string offer_name { get; set; }
        public string offer_id { get; set; }
        public string default_payout { get; set; }
        public string amount { get; set; }
        public string click_status { get; set; }
        public string sec_token { get; set; }
    }

    public class Response
    {
        public string currency_name { get; set; }
        public List<Result> results { get; set; }
    }
}
