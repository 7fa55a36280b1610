/*
 * Smoke test that the started program answers its root path with a fixed greeting and its
 * health-check ping with Pong.
 */
using System.Threading.Tasks;
using Xunit;

namespace BELRIVEL.WebApi.Tests;

[Collection("api")]
public class StartTests(ApiFixture api)
{
    [Fact]
    public async Task Started_program_answers_root_and_ping()
    {
        var client = api.Client();
        Assert.Equal("Hello World!", await client.GetStringAsync("/"));
        Assert.Contains("Pong", await client.GetStringAsync("/api/HealthCheck/Ping"));
    }
}
