/*
 * Describes the offers JSON body for Newtonsoft deserialization: the echoed query, a response
 * holding the currency name, an offer count and the offer list, and an error string.
 * RestClient.OnGetVideoOfferAction builds it from the raw body and passes it to
 * GetVideoOffersParseAction.
 */
using System.Collections.Generic;

public class OffersResponse
{
    public Query query { get; set; }
    public Response response { get; set; }
    public string error { get; set; }

    public class Query
    {
        public string pubid { get; set; }
        public string appid { get; set; }
        public string country { get; set; }
        public string platform { get; set; }
    }

    public class Category
    {
        public string __invalid_name__5 { get; set; }
        public string __invalid_name__9 { get; set; }
        public string __invalid_name__7 { get; set; }
        public string __invalid_name__8 { get; set; }
    }

    public class Offer
    {
        public string offer_id { get; set; }
        public string offer_name { get; set; }
        public string offer_desc { get; set; }
        public string call_to_action { get; set; }
        public string preview_url { get; set; }
        public string package_id { get; set; }
        public string offer_url { get; set; }
        /// <summary>
        /// payout is bound as a double, while amount keeps the server's value as text.
        /// </summary>
        public double payout { get; set; }
        public string payout_type { get; set; }
        public string amount { get; set; }
        public string image_url { get; set; }
        public List<string> countries { get; set; }
        public string platform { get; set; }
        public Category category { get; set; }
        public string device { get; set; }
        public string video_url { get; set; }
        public string banner_url { get; set; }
        public int CPV_auto_redirect { get; set; }
        public int rv_auto_redirect { get; set; }
    }

    public class Response
    {
        public string currency_name { get; set; }
        /// <summary>
        /// offers_count is taken as sent and is not checked against the length of offers.
        /// </summary>
        public int offers_count { get; set; }
        public List<Offer> offers { get; set; }
    }
}
