/*
 * Exercises the country endpoints from start to finish: create, filtered and sorted listing,
 * update, select list, Excel export and delete, plus the authorization and validation responses.
 * Success cases go through the JSON helpers, which assert a 2xx status. Refusal cases read the raw
 * response so that a 400, 401 or 403 can be inspected.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace Melteria.Masterdata.Tests;

public class CountryTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    private const string Route = "api/Masterdata/Country";

    [Fact]
    public async Task Country_is_created_listed_updated_exported_and_deleted()
    {
        var client = factory.CreateClient("admin");
        var jordanId = await client.CreateAsync(Route, new { name = "Jordan", code = "JO" });
        await client.CreateAsync(Route, new { name = "Egypt", code = "EG" });

        // Filter=jor still matches Jordan despite the case difference and excludes Egypt, so
        // totalCount is 1.
        var list = await client.GetJsonAsync($"{Route}/GetList?Filter=jor&Sorting=Name desc");
        Assert.Equal(1, (int)list["data"]!["totalCount"]!);
        Assert.Equal("JO", (string)list["data"]!["items"]![0]!["code"]!);

        await client.SendJsonAsync(HttpMethod.Put, $"{Route}/{jordanId}", new { name = "Hashemite Jordan", code = "JOR" });
        var country = await client.GetJsonAsync($"{Route}/{jordanId}");
        Assert.Equal("JOR", (string)country["data"]!["code"]!);

        var select = await client.GetJsonAsync($"{Route}/GetCountriesSelectTwoList");
        // The select list is compared in order: Egypt comes before the renamed Hashemite Jordan.
        Assert.Equal(["Egypt", "Hashemite Jordan"], select["data"]!.AsArray().Select(x => (string)x!["text"]!));

        var export = await client.GetAsync($"{Route}/Export");
        Assert.Equal("Country.xlsx", export.Content.Headers.ContentDisposition!.FileName);
        var bytes = await export.Content.ReadAsByteArrayAsync();
        // An xlsx file is a ZIP package, so a real export begins with the PK signature.
        Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));

        await client.SendJsonAsync(HttpMethod.Delete, $"{Route}/{jordanId}");
        // A missing id is reported in the body as isSuccess false while the status stays 2xx,
        // since GetJsonAsync would otherwise fail the test.
        var deleted = await client.GetJsonAsync($"{Route}/{jordanId}");
        Assert.False((bool)deleted["isSuccess"]!);
    }

    [Fact]
    public async Task Callers_without_sign_in_or_permission_are_refused()
    {
        // The plain factory client sends no Authorization header.
        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().GetAsync($"{Route}/GetList")).StatusCode);
        var reader = factory.CreateClient("countryreader");
        // countryreader may list but not create, so the calls give 200 and then 403.
        Assert.Equal(HttpStatusCode.OK, (await reader.GetAsync($"{Route}/GetList")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync(Route, new { name = "Oman" })).StatusCode);
    }

    [Fact]
    public async Task Empty_name_is_rejected_and_unknown_id_fails()
    {
        var client = factory.CreateClient("admin");
        var response = await client.PostAsJsonAsync(Route, new { name = "" });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("Name", await response.Content.ReadAsStringAsync());

        // Updating an unknown id answers 2xx, with isSuccess false and a not found message instead
        // of an error status.
        var updated = await client.SendJsonAsync(HttpMethod.Put, $"{Route}/{Guid.NewGuid()}", new { name = "Nowhere" });
        Assert.False((bool)updated["isSuccess"]!);
        Assert.Contains("not found", (string)updated["message"]!);
    }
}
