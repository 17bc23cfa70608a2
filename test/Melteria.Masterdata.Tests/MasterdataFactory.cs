/*
 * Hosts the application in memory over a private SQLite file for each factory, and gives tests
 * JSON helpers that fail on any non-success status. Clients authenticate by sending the user name
 * itself as the bearer token.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;

namespace Melteria.Masterdata.Tests;

public class MasterdataFactory : WebApplicationFactory<Program>
{
    /// <summary>
    /// The path is unique to each factory instance, so each test class gets its own database file.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"masterdata-{Guid.NewGuid():N}.db");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Masterdata", $"Data Source={_databasePath}");
    }

    protected override void Dispose(bool disposing)
    {
        // Pooled SQLite connections can keep the file open, so the host is disposed and the pools
        // are cleared before the file is deleted.
        base.Dispose(disposing);
        SqliteConnection.ClearAllPools();
        System.IO.File.Delete(_databasePath);
    }
}

public static class HttpJsonExtensions
{
    public static HttpClient CreateClient(this WebApplicationFactory<Program> factory, string? userName)
    {
        var client = factory.CreateClient();
        // A null name leaves requests without credentials, which the 401 check in CountryTests
        // relies on.
        if (userName != null)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", userName);
        }

        return client;
    }

    public static async Task<JsonNode> GetJsonAsync(this HttpClient client, string url)
    {
        return await ReadAsync(await client.GetAsync(url));
    }

    public static async Task<JsonNode> SendJsonAsync(this HttpClient client, HttpMethod method, string url, object? body = null)
    {
        return await client.SendJsonAsync(new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) });
    }

    public static async Task<JsonNode> SendJsonAsync(this HttpClient client, HttpRequestMessage request)
    {
        return await ReadAsync(await client.SendAsync(request));
    }

    public static async Task<string> CreateAsync(this HttpClient client, string url, object body)
    {
        var result = await client.SendJsonAsync(HttpMethod.Post, url, body);
        // Takes id from data when the body has a data wrapper, and otherwise from the body itself.
        return (string)(result["data"] ?? result)["id"]!;
    }

    private static async Task<JsonNode> ReadAsync(HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        // On failure the assertion message carries the status code and the body text.
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}: {text}");
        // An empty body is parsed as null, and a null result becomes an empty object, so callers
        // never receive null.
        return JsonNode.Parse(text.Length == 0 ? "null" : text) ?? new JsonObject();
    }
}
