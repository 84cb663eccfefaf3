/*
 * Runs GetHtmlFromUri against the server that ServerFixture starts. A page with a 2xx reply comes
 * back cut to its first 80 characters, and a path the server does not map comes back as an empty
 * string.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

public class InternetCheckerTests : IClassFixture<ServerFixture>
{
    private readonly string baseUrl;

    public InternetCheckerTests(ServerFixture server)
    {
        baseUrl = server.BaseUrl;
    }

    [Fact]
    public async Task GetHtmlFromUriGivesTheFirst80CharactersOfA2xxReplyElseEmpty()
    {
        var checker = new InternetChecker();
        var page = baseUrl + "api/userinfo?appid=101&secretkey=k101-demo&USER_ID=player1";
        Assert.Equal((await new HttpClient().GetStringAsync(page)).Substring(0, 80), checker.GetHtmlFromUri(page));
        Assert.Equal("", checker.GetHtmlFromUri(baseUrl + "api/none"));
    }
}
