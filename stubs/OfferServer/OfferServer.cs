// Plain stand-in for the ad network's web API: answers the SDK's calls from data.json beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class OfferServer
{
    private readonly JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));

    /// <summary>
    /// Per app and user, the total and date of the previous usertotals call
    /// </summary>
    private readonly Dictionary<string, (double total, string date)> previousTotals = new Dictionary<string, (double, string)>();

    /// <summary>
    /// Query string of each impression registered
    /// </summary>
    public readonly List<string> Impressions = new List<string>();

    /// <summary>
    /// Fields of each missing and log_event POST, with its path and files
    /// </summary>
    public readonly List<Dictionary<string, string>> Posts = new List<Dictionary<string, string>>();

    public static void Main(string[] args)
    {
        new OfferServer().Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").WaitForShutdown();
    }

    /// <summary>
    /// Starts listening on the URL; the returned app's Urls hold the bound address
    /// </summary>
    public WebApplication Start(string url)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add(url);
        app.Use(async (context, next) =>
        {
            Console.WriteLine(context.Request.Method + " " + context.Request.Path + context.Request.QueryString);
            await next();
        });

        app.MapGet("/api/app_init", (HttpRequest request) =>
        {
            var refusal = Check(request, out var found);
            return refusal != null ? Reply(new { error_desc = refusal })
                : Reply(new { status = "ok", appid = found["appid"], monetization_tool = request.Query["monetization_tool"].ToString() });
        });
        MapApp(app, "/api", (request, found) =>
        {
            var offers = Offers(request);
            return new { query = Query(request, found), response = new { currency_name = found["currency_name"], offers_count = offers.Count, offers } };
        });
        MapApp(app, "/api/offers_count", (request, found) => new
        {
            query = Query(request, found),
            response = new { currency_name = found["currency_name"], offers_count = Offers(request).Count }
        });
        MapApp(app, "/api/userinfo", (request, found) => new
        {
            query = Query(request, found),
            response = new
            {
                currency_name = found["currency_name"],
                results = Completed(request, found).Select(record =>
                {
                    var offer = FindOffer(record["offer_id"]);
                    return new
                    {
                        timestamp = record["timestamp"],
                        offer_name = offer?["offer_name"],
                        offer_id = record["offer_id"],
                        default_payout = offer?["payout"]?.ToString(),
                        amount = record["amount"],
                        click_status = record["click_status"],
                        sec_token = record["sec_token"]
                    };
                })
            }
        });
        MapApp(app, "/api/usertotals", (request, found) =>
        {
            var total = Completed(request, found).Sum(record => double.Parse(record["amount"].ToString(), CultureInfo.InvariantCulture));
            var key = found["appid"] + "/" + request.Query["USER_ID"];
            previousTotals.TryGetValue(key, out var previous);
            previousTotals[key] = (total, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var result = new
            {
                total_amount = total.ToString(CultureInfo.InvariantCulture),
                new_amount = (total - previous.total).ToString(CultureInfo.InvariantCulture),
                last_request_date = previous.date
            };
            return new { query = Query(request, found), response = new { currency_name = found["currency_name"], results = new[] { result } } };
        });
        MapApp(app, "/api/register_impression", (request, found) =>
        {
            Impressions.Add(request.QueryString.Value);
            return new { impressions = Impressions.Count };
        });
        app.MapPost("/api/missing", Record);
        app.MapPost("/api/log_event", Record);

        app.Start();
        return app;
    }

    /// <summary>
    /// A GET that answers only a known appid with its secretkey; any other gets an "error x042" body
    /// </summary>
    private void MapApp(WebApplication app, string path, Func<HttpRequest, JsonNode, object> answer)
    {
        app.MapGet(path, (HttpRequest request) =>
        {
            var refusal = Check(request, out var found);
            return Reply(refusal != null ? new { error = "error x042 " + refusal } : answer(request, found));
        });
    }

    private string Check(HttpRequest request, out JsonNode found)
    {
        found = FindApp(request.Query["appid"]);
        if (found == null)
        {
            return "unknown app";
        }
        return found["secretkey"].ToString() == request.Query["secretkey"] ? null : "wrong secret key";
    }

    private JsonNode FindApp(string appId)
    {
        return data["apps"].AsArray().FirstOrDefault(app => app["appid"].ToString() == appId);
    }

    private JsonNode FindOffer(JsonNode offerId)
    {
        return data["offers"].AsArray().FirstOrDefault(offer => offer["offer_id"].ToString() == offerId.ToString());
    }

    private static object Query(HttpRequest request, JsonNode found)
    {
        return new
        {
            pubid = found["pubid"],
            appid = found["appid"],
            USER_ID = request.Query["USER_ID"].ToString(),
            country = request.Query["country"].ToString(),
            platform = request.Query["platform"].ToString()
        };
    }

    private IEnumerable<JsonNode> Completed(HttpRequest request, JsonNode found)
    {
        return found["users"][request.Query["USER_ID"].ToString()]?.AsArray() ?? new JsonArray();
    }

    /// <summary>
    /// The offers, only those of the payout_type given, only those with a video for ShowRewardedVideoOnly=1
    /// </summary>
    private List<JsonNode> Offers(HttpRequest request)
    {
        string payoutType = request.Query["payout_type"];
        var videoOnly = request.Query["ShowRewardedVideoOnly"] == "1";
        return data["offers"].AsArray()
            .Where(offer => payoutType == null || offer["payout_type"]?.ToString() == payoutType)
            .Where(offer => !videoOnly || offer["video_url"] != null)
            .ToList();
    }

    /// <summary>
    /// Records a POST of a known app_id and answers with what it recorded
    /// </summary>
    private async Task<IResult> Record(HttpRequest request)
    {
        var form = await request.ReadFormAsync();
        if (FindApp(form["app_id"]) == null)
        {
            return Reply(new { error = "error x042 unknown app" });
        }
        var fields = form.ToDictionary(field => field.Key, field => field.Value.ToString());
        fields["path"] = request.Path;
        fields["files"] = form.Files.Count + string.Concat(form.Files.Select(file => " " + file.FileName + ":" + file.Length));
        Posts.Add(fields);
        Console.WriteLine("  " + string.Join(" ", fields.Select(field => field.Key + "=" + field.Value)));
        return Reply(fields);
    }

    private static IResult Reply(object body)
    {
        return Results.Content(JsonSerializer.Serialize(body), "application/json");
    }
}
