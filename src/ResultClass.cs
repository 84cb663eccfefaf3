/// <summary>
/// JSON shape holding only the echoed query's pubid, appid and USER_ID.
/// </summary>
public class ResultClass
{
    public Query query { get; set; }

    public class Query
    {
        public string pubid { get; set; }
        public string appid { get; set; }
        public string USER_ID { get; set; }
    }
}
