/*
 * Runs the same round trip over twelve simple lookup features: create, rename, fetch, filter,
 * select list, export and delete. It then checks rules that only some of them keep: select lists
 * filtered by parent, a single default, cancel reasons split by isOrder, configured modality
 * groups, and the error body for an unknown id. The two classes take separate fixture instances,
 * so each works on its own database.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace Melteria.Masterdata.Tests;

public class LookupTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    [Theory]
    [InlineData("State", "GetStatesSelectTwoListByCountryId?countryId=00000000-0000-0000-0000-000000000000", true)]
    [InlineData("City", "GetCitiesSelectTwoListByStateId?countryId=00000000-0000-0000-0000-000000000000", true)]
    [InlineData("Currency", "GetCurrenciesSelectTwoList", true)]
    [InlineData("Category", "GetCategoriesSelectTwoList", true)]
    [InlineData("Classification", "GetClassificationsSelectTwoList", true)]
    [InlineData("Title", "GetTitlesSelectTwoList", true)]
    [InlineData("IdentityType", "GetIdentityTypesSelectTwoList", true)]
    [InlineData("ServiceType", "GetServiceTypesSelectTwoList", true)]
    [InlineData("ServiceGroup", "GetServiceGroupsSelectTwoList", true)]
    [InlineData("CancelReason", "GetSelectTwoListAsync?isOrder=false", false)]
    [InlineData("DiscountReason", "GetSelectTwoListAsync", false)]
    [InlineData("CrossTenentProvider", null, false)]
    public async Task Lookup_is_created_listed_updated_and_deleted(string feature, string? selectList, bool export)
    {
        var client = factory.CreateClient("admin");
        var route = $"api/Masterdata/{feature}";
        // Some features wrap results in isSuccess and data while others answer bare objects, so
        // every body passes through Data before its fields are read.
        var id = (string)Data(await client.SendJsonAsync(HttpMethod.Post, route, new { name = feature }))["id"]!;
        await client.SendJsonAsync(HttpMethod.Put, $"{route}/{id}", new { name = feature + " renamed" });
        Assert.Equal(feature + " renamed", (string)Data(await client.GetJsonAsync($"{route}/{id}"))["name"]!);

        // Filter=renamed matches only the renamed record; after the delete, the same filter must
        // give totalCount 0.
        var list = Data(await client.GetJsonAsync($"{route}/GetList?Filter=renamed"));
        Assert.Equal(id, (string)list["items"]!.AsArray().Single()!["id"]!);
        // A null selectList skips the select check, and export false skips the Excel check for
        // features tested without one.
        if (selectList != null)
        {
            Assert.Contains(id, Data(await client.GetJsonAsync($"{route}/{selectList}")).AsArray().Select(x => (string)x!["id"]!));
        }

        if (export)
        {
            Assert.Equal($"{feature}.xlsx", (await client.GetAsync($"{route}/Export")).Content.Headers.ContentDisposition!.FileName);
        }

        await client.SendJsonAsync(HttpMethod.Delete, $"{route}/{id}");
        Assert.Equal(0, (int)Data(await client.GetJsonAsync($"{route}/GetList?Filter=renamed"))["totalCount"]!);
    }

    private static JsonNode Data(JsonNode node)
    {
        // Unwraps data only when the body is an object holding an isSuccess key; arrays and bare
        // objects come back unchanged.
        return node is JsonObject result && result.ContainsKey("isSuccess") ? result["data"]! : node;
    }
}

public class LookupRuleTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    private readonly HttpClient _client = factory.CreateClient("admin");

    [Fact]
    public async Task State_and_city_select_lists_follow_their_parent()
    {
        var countryId = Guid.NewGuid();
        var stateId = await _client.CreateAsync("api/Masterdata/State", new { name = "Amman", countryId });
        // Giza sits under another country and Dokki under Giza, so each parent filter must exclude
        // one record.
        var otherStateId = await _client.CreateAsync("api/Masterdata/State", new { name = "Giza", countryId = Guid.NewGuid() });
        await _client.CreateAsync("api/Masterdata/City", new { name = "Sweileh", stateId });
        await _client.CreateAsync("api/Masterdata/City", new { name = "Dokki", stateId = otherStateId });

        var states = await _client.GetJsonAsync($"api/Masterdata/State/GetStatesSelectTwoListByCountryId?countryId={countryId}");
        Assert.Equal(["Amman"], Texts(states["data"]!));
        var cities = await _client.GetJsonAsync($"api/Masterdata/City/GetCitiesSelectTwoListByStateId?countryId={stateId}");
        Assert.Equal(["Sweileh"], Texts(cities["data"]!));
    }

    [Theory]
    [InlineData("Title", "GetDefaultTitle")]
    [InlineData("IdentityType", "GetDefaultIdentityType")]
    public async Task Only_the_last_saved_default_stays_default(string feature, string getDefault)
    {
        var route = $"api/Masterdata/{feature}";
        // The default endpoint answers a bare Guid string rather than a wrapped object, so the
        // node is cast straight to string.
        Assert.Equal(Guid.Empty, Guid.Parse((string)(await _client.GetJsonAsync($"{route}/{getDefault}"))!));
        var firstId = await _client.CreateAsync(route, new { name = "First", isDefault = true });
        // Saving a second default must clear the flag on the first: the default becomes Second,
        // and First then reads isDefault false.
        var secondId = await _client.CreateAsync(route, new { name = "Second", isDefault = true });

        Assert.Equal(secondId, (string)(await _client.GetJsonAsync($"{route}/{getDefault}"))!);
        Assert.False((bool)(await _client.GetJsonAsync($"{route}/{firstId}"))["data"]!["isDefault"]!);
    }

    [Fact]
    public async Task Cancel_reasons_are_listed_by_isOrder()
    {
        await _client.CreateAsync("api/Masterdata/CancelReason", new { name = "Order cancelled", isOrder = true });
        await _client.CreateAsync("api/Masterdata/CancelReason", new { name = "Visit cancelled", isOrder = false });

        // Only entries with isOrder=true are listed, so Visit cancelled is left out.
        Assert.Equal(["Order cancelled"], Texts(await _client.GetJsonAsync("api/Masterdata/CancelReason/GetSelectTwoListAsync?isOrder=true")));
    }

    [Fact]
    public async Task Modality_groups_are_seeded_from_configuration()
    {
        var groups = await _client.GetJsonAsync("api/Masterdata/ModalityGroupLookup/GetModalitiesGroupSelectTwoList");
        // The three seeded group names are compared in order.
        Assert.Equal(["Nuclear Medicine", "Radiology", "Ultrasound"], Texts(groups["data"]!));
    }

    [Fact]
    public async Task Bare_service_refuses_an_unknown_id_with_an_error_body()
    {
        // The response is read raw because an unknown id yields 403, which the JSON helpers would
        // reject; the message sits under error in the body.
        var response = await _client.GetAsync($"api/Masterdata/DiscountReason/{Guid.NewGuid()}");
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
        Assert.Contains("not found", (string)JsonNode.Parse(await response.Content.ReadAsStringAsync())!["error"]!["message"]!);
    }

    private static IEnumerable<string> Texts(JsonNode list)
    {
        return list.AsArray().Select(x => (string)x!["text"]!);
    }
}
