/*
 * Covers coverage plans and their plan services through the admin client. It checks the plan
 * lifecycle with its audit log, lookups that must skip deactivated plans, and the resolution of
 * branch names and document file names. It also covers the per-plan Excel export, spreadsheet
 * upload, and the plan-service operations, which are scoped to one plan. Plans, services, branches
 * and files are created over HTTP inside each test. Provider and provider category ids are fresh
 * random Guids with no record behind them. The class shares one fixture database, so each test
 * gives its plans distinct names.
 */
using System.Text.Json.Nodes;
using MiniExcelLibs;

namespace Melteria.Masterdata.Tests;

public class CoveragePlanTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    private const string Route = "api/Masterdata/CoveragePlan";
    private const string ServicesRoute = "api/Masterdata/CoveragePlanService";
    private readonly HttpClient _client = factory.CreateClient("admin");

    [Fact]
    public async Task Plan_is_created_updated_toggled_and_deleted_with_a_log_for_each()
    {
        var providerId = Guid.NewGuid();
        var id = await _client.CreateAsync(Route, new { name = "Gold", providerId });
        // A new plan starts active although the request never sets isActive.
        Assert.True((bool)(await _client.GetJsonAsync($"{Route}/{id}"))["data"]!["isActive"]!);
        await _client.SendJsonAsync(HttpMethod.Put, $"{Route}/{id}", new { name = "Gold plus", providerId });
        Assert.Equal("Gold plus", (string)(await _client.GetJsonAsync($"{Route}/GetForUpdate?id={id}"))["data"]!["name"]!);
        // Toggling with isActive=false is what produces the Deactivated log entry.
        await _client.SendJsonAsync(HttpMethod.Put, $"{Route}/ToggleCoveragePlanActivation?id={id}&isActive=false");
        await _client.SendJsonAsync(HttpMethod.Delete, $"{Route}/{id}");

        // The log is still readable after its plan is deleted.
        var logs = (await _client.GetJsonAsync($"{Route}/GetCoveragePlanLogList?CoveragePlanId={id}"))["data"]!["items"]!.AsArray();
        // Entries come newest first: the four actions on one plan read Deleted, Deactivated,
        // Updated, Created.
        Assert.Equal(["Deleted", "Deactivated", "Updated", "Created"], logs.Select(l => (string)l!["action"]!));
        // The user name is taken from the admin bearer token that CreateClient sets.
        Assert.All(logs, l => Assert.Equal("admin", (string)l!["userName"]!));

        var first = await _client.CreateAsync(Route, new { name = "Bronze", providerId });
        var second = await _client.CreateAsync(Route, new { name = "Iron", providerId });
        // Repeated ids parameters bind to a list, so both plans are deleted in one call; checking
        // Iron confirms the second id was applied too.
        await _client.SendJsonAsync(HttpMethod.Delete, $"{Route}/DeleteManyAsync?ids={first}&ids={second}");
        Assert.Equal(0, (int)(await _client.GetJsonAsync($"{Route}/GetList?Filter=Iron"))["data"]!["totalCount"]!);
    }

    [Fact]
    public async Task Name_lookups_list_active_plans_only()
    {
        // Both plans share provider, category and service, so activation is the only difference
        // the lookups can act on.
        var (providerId, providerCategoryId, serviceId) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        var activeId = await _client.CreateAsync(Route, new { name = "Lookup active", providerId, providerCategoryId });
        var inactiveId = await _client.CreateAsync(Route, new { name = "Lookup inactive", providerId, providerCategoryId });
        await _client.CreateAsync(ServicesRoute, new { coveragePlanId = activeId, serviceId });
        await _client.CreateAsync(ServicesRoute, new { coveragePlanId = inactiveId, serviceId });
        // Deactivating after the plan services exist shows that the lookups filter on the plan's
        // own state, not on its services.
        await _client.SendJsonAsync(HttpMethod.Put, $"{Route}/ToggleCoveragePlanActivation?id={inactiveId}&isActive=false");

        string[] lookups =
        [
            "GetCoveragePlanNamesForAutoComplete?term=Lookup",
            $"GetCoveragePlanNamesForAutoCompleteByServiceId?providerId={providerId}&serviceId={serviceId}&term=Look",
            $"GetCoveragePlanNamesByServiceId?providerId={providerId}&serviceId={serviceId}",
            $"GetProviderCoveragePlanNamesForAutoComplete?providerId={providerId}&term=Look"
        ];
        // The terms Look and Lookup match both plan names, so Single fails if any of the four
        // lookups lets the inactive plan through.
        foreach (var lookup in lookups)
        {
            var found = (await _client.GetJsonAsync($"{Route}/{lookup}"))["data"]!["results"]!.AsArray();
            Assert.Equal(activeId, (string)found.Single()!["id"]!);
        }

        var select = await _client.GetJsonAsync($"{Route}/GetProviderCoveragePlansSelectTwoList?providerId={providerId}");
        Assert.Equal(activeId, (string)select["data"]!.AsArray().Single()!["id"]!);
        var byCategory = await _client.GetJsonAsync($"{Route}/GetCoveragePlanNamesByProviderCategoryId?providerCategoryId={providerCategoryId}");
        // The category lookup is checked through its providerId field, which must be the shared
        // provider.
        Assert.Equal(providerId.ToString(), (string)byCategory["data"]!["results"]!.AsArray().Single()!["providerId"]!);
    }

    [Fact]
    public async Task Plan_branches_documents_and_services_are_resolved_exported_and_plans_uploaded()
    {
        var branchId = await _client.CreateAsync("api/Masterdata/Branch", new { name = "Plan branch" });
        var fileId = await _client.CreateAsync("api/Masterdata/File", new { name = "contract.pdf", content = new byte[] { 1, 2 } });
        var serviceId = await _client.CreateAsync("api/Masterdata/Service", new { name = "Plan CT" });
        // The plan stores only branch and file ids; the queries below must resolve them to the
        // branch name and the file's name.
        var id = await _client.CreateAsync(Route, new { name = "Platinum", providerId = Guid.NewGuid(), branchIds = new[] { branchId }, documentIds = new[] { fileId } });
        await _client.CreateAsync(ServicesRoute, new { coveragePlanId = id, serviceId, price = 120m, coveragePercentage = 80m });

        Assert.Equal("Plan branch", (string)(await _client.GetJsonAsync($"{Route}/GetCoveragePlanBranches?coveragePlanId={id}"))["data"]![0]!["branchName"]!);
        Assert.Equal("contract.pdf", (string)(await _client.GetJsonAsync($"{Route}/GetDocuments?ids={id}"))["data"]![0]!["fileName"]!);
        var export = await _client.GetAsync($"{Route}/ExportCoveragePlan?id={id}");
        // MiniExcel reads the export with the first row as keys, giving one dictionary per data
        // row; the plan has one service, so there is one row.
        var row = (await export.Content.ReadAsStreamAsync()).Query(useHeaderRow: true).Cast<IDictionary<string, object>>().Single();
        // The cells are joined into one string: the service name, price 120 and coverage 80, each
        // printed without decimals.
        Assert.Equal("Plan CT 120 80", $"{row["ServiceName"]} {row["Price"]} {row["CoveragePercentage"]}");

        // The row's property names, Name and ProviderId, become the sheet headers the upload
        // reads.
        Assert.True((bool)(await UploadAsync(new { Name = "Uploaded one", ProviderId = Guid.NewGuid() }))["isSuccess"]!);
        var uploaded = (await _client.GetJsonAsync($"{Route}/GetList?Filter=Uploaded"))["data"]!["items"]!.AsArray();
        Assert.Equal("Uploaded one", (string)uploaded.Single()!["name"]!);
    }

    [Fact]
    public async Task Plan_services_are_saved_listed_looked_up_synced_and_deleted_within_their_plan()
    {
        var planId = await _client.CreateAsync(Route, new { name = "Services plan", providerId = Guid.NewGuid() });
        var otherPlanId = await _client.CreateAsync(Route, new { name = "Other plan", providerId = Guid.NewGuid() });
        var xray = await _client.CreateAsync("api/Masterdata/Service", new { name = "Plan X-Ray" });
        var mri = await _client.CreateAsync("api/Masterdata/Service", new { name = "Plan MRI" });
        var id = await _client.CreateAsync(ServicesRoute, new { coveragePlanId = planId, serviceId = xray, price = 10m });
        // CreateMany takes a JSON array of plan services, here a single MRI entry priced 50.
        await _client.SendJsonAsync(HttpMethod.Post, $"{ServicesRoute}/CreateMany", new[] { new { coveragePlanId = planId, serviceId = mri, price = 50m } });
        // The same MRI service is also placed in a second plan, so that per-plan queries and
        // DeleteMany can be shown to stay within their plan.
        var otherId = await _client.CreateAsync(ServicesRoute, new { coveragePlanId = otherPlanId, serviceId = mri });
        await _client.SendJsonAsync(HttpMethod.Put, $"{ServicesRoute}/{id}", new { coveragePlanId = planId, serviceId = xray, price = 15m });

        Assert.Equal(15m, (decimal)(await _client.GetJsonAsync($"{ServicesRoute}/GetForUpdate?id={id}"))["data"]!["price"]!);
        // With MaxResultCount=1 the page holds one item, but totalCount still counts both of this
        // plan's services and none of the other plan's.
        var page = (await _client.GetJsonAsync($"{ServicesRoute}/GetList?CoveragePlanId={planId}&MaxResultCount=1"))["data"]!;
        Assert.Equal(2, (int)page["totalCount"]!);
        var all = (await _client.GetJsonAsync($"{ServicesRoute}/GetAll?CoveragePlanId={planId}"))["data"]!.AsArray();
        // The order of GetAll is not asserted, so the names are sorted before comparing.
        Assert.Equal(["Plan MRI", "Plan X-Ray"], all.Select(s => (string)s!["serviceName"]!).Order());
        // Filter=mri matches Plan MRI on the service name regardless of case.
        var filtered = (await _client.GetJsonAsync($"{ServicesRoute}/GetAll?CoveragePlanId={planId}&Filter=mri"))["data"]!.AsArray();
        Assert.Equal(mri, (string)filtered.Single()!["serviceId"]!);
        var byService = await _client.GetJsonAsync($"{ServicesRoute}/GetByServiceAndCoveragePlanId?serviceId={mri}&coveraegPlanId={planId}");
        // Price 50 is the CreateMany value; the X-Ray update to 15 left it untouched.
        Assert.Equal(50m, (decimal)byService["data"]!["price"]!);
        var names = await _client.GetJsonAsync($"{ServicesRoute}/GetNamesForAutoCompleteByCoveragePlanId?coveragePlanId={planId}&term=MRI");
        Assert.Equal(mri, (string)names["data"]!["results"]!.AsArray().Single()!["id"]!);
        Assert.Equal(2, (await _client.GetJsonAsync($"{ServicesRoute}/GetSelectListByCoveragePlanId?coveragePlanId={planId}"))["data"]!.AsArray().Count);

        // The body lists plan service ids, while the flag to set comes from the enableSync query
        // value.
        await _client.SendJsonAsync(HttpMethod.Post, $"{ServicesRoute}/UpdateCoveragePlanSyncProperity?enableSync=true", new[] { id });
        Assert.True((bool)(await _client.GetJsonAsync($"{ServicesRoute}/{id}"))["data"]!["enableSync"]!);
        // otherId belongs to the other plan, so deleting with coveragePlanId=planId removes only
        // id; the two checks below show X-Ray gone from this plan and MRI still in the other.
        await _client.SendJsonAsync(HttpMethod.Delete, $"{ServicesRoute}/DeleteMany?coveragePlanId={planId}&ids={id}&ids={otherId}");
        Assert.False((bool)(await _client.GetJsonAsync($"{ServicesRoute}/IsServiceExistForCoveragePlan?coveragePlanId={planId}&serviceId={xray}"))["data"]!);
        Assert.True((bool)(await _client.GetJsonAsync($"{ServicesRoute}/IsServiceExistForCoveragePlan?coveragePlanId={otherPlanId}&serviceId={mri}"))["data"]!);
    }

    /// <summary>
    /// Writes one row with MiniExcel and posts it as multipart through CatalogTests.Form; the
    /// response is parsed directly, so its status is not asserted and isSuccess carries the
    /// outcome.
    /// </summary>
    private async Task<JsonNode> UploadAsync(object row)
    {
        var sheet = new MemoryStream();
        await sheet.SaveAsAsync(new[] { row });
        var response = await _client.PostAsync($"{Route}/Upload", CatalogTests.Form(sheet.ToArray(), "plans.xlsx", "application/octet-stream"));
        return JsonNode.Parse(await response.Content.ReadAsStringAsync())!;
    }
}
