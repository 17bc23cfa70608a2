/*
 * Integration tests that call the Masterdata HTTP API through MasterdataFactory clients signed in
 * by stub user name. They cover branches, rooms, working-hour ranges, open-room checks and
 * request-type handlers. Results are read from the JSON envelope's data and isSuccess, and a
 * failed lookup shows as isSuccess false rather than as an HTTP error. The class shares one
 * factory, so each test makes fresh branches and checks lists with Contains or through that
 * branch's id.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using MiniExcelLibs;

namespace Melteria.Masterdata.Tests;

public class BranchTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    /// <summary>
    /// Read once when the class is first used, while Tomorrow is recomputed at each use; both
    /// follow the local clock.
    /// </summary>
    private static readonly DayOfWeek Today = DateTime.Now.DayOfWeek;
    /// <summary>
    /// The name picks the configured stub user the client signs in as, as requests.reader does
    /// below.
    /// </summary>
    private readonly HttpClient _client = factory.CreateClient("admin");

    [Fact]
    public async Task Branch_is_created_listed_selected_and_exported_with_its_working_hours()
    {
        var id = await _client.CreateAsync("api/Masterdata/Branch", new { name = "Main", code = "M1", workingHours = Hours(Today, "08:00", "16:00") });
        await _client.CreateAsync("api/Masterdata/Branch", new { name = "North" });

        var branch = await _client.GetJsonAsync($"api/Masterdata/Branch/{id}");
        // Times go in as "16:00" and come back as TimeSpan text with seconds, "16:00:00".
        Assert.Equal("16:00:00", (string)branch["data"]!["workingHours"]![0]!["to"]!);
        var byIds = await _client.GetJsonAsync($"api/Masterdata/Branch/GetListByIds?ids={id}");
        Assert.Equal("M1", (string)byIds["data"]!.AsArray().Single()!["code"]!);
        var select = await _client.GetJsonAsync("api/Masterdata/Branch/GetBranchesSelectTwoList");
        Assert.Contains("North", select["data"]!.AsArray().Select(x => (string)x!["text"]!));
        var export = await _client.GetAsync("api/Masterdata/Branch/Export");
        // The download name comes from the stream content the action returns, which the MVC filter
        // turns into a file result.
        Assert.Equal("Branch.xlsx", export.Content.Headers.ContentDisposition!.FileName);
        var row = (await export.Content.ReadAsStreamAsync()).Query(useHeaderRow: true).Cast<IDictionary<string, object>>().First();
        // The cell holds the working-hours list as JSON with PascalCase names and the day as a
        // number; on a Monday it reads [{"Day":1,"From":"08:00:00","To":"16:00:00"}].
        Assert.Equal($"[{{\"Day\":{(int)Today},\"From\":\"08:00:00\",\"To\":\"16:00:00\"}}]", row["WorkingHours"]);
    }

    [Fact]
    public async Task Working_hours_range_spans_the_branch_and_the_listed_rooms_today()
    {
        var branchId = await _client.CreateAsync("api/Masterdata/Branch", new { name = "Clinic", workingHours = Hours(Today, "08:00", "16:00") });
        var early = await _client.CreateAsync("api/Masterdata/Room", new { name = "Early", branchId, workingHours = Hours(Today, "07:00", "12:00") });
        var late = await _client.CreateAsync("api/Masterdata/Room", new { name = "Late", branchId, workingHours = Hours(Today, "10:00", "20:00") });
        await _client.CreateAsync("api/Masterdata/Room", new { name = "Unlisted", branchId, workingHours = Hours(Today, "05:00", "23:00") });
        var closedId = await _client.CreateAsync("api/Masterdata/Branch", new { name = "Closed", workingHours = Hours(Tomorrow, "08:00", "16:00") });

        // The range is the earliest start and latest end for today among the branch and the listed
        // rooms: branch 08–16, Early 07–12 and Late 10–20 give 07:00 to 20:00, and the unlisted
        // 05–23 room is ignored.
        var range = await _client.GetJsonAsync($"api/Masterdata/Branch/GetBranchAndRoomWorkingHoursForDay/{branchId}?roomIds={early}&roomIds={late}");
        Assert.Equal("07:00:00", (string)range["data"]!["from"]!);
        Assert.Equal("20:00:00", (string)range["data"]!["to"]!);
        // Closed has hours only for tomorrow, so today's range fails; an unknown branch id fails
        // the same way.
        var closed = await _client.GetJsonAsync($"api/Masterdata/Branch/GetBranchAndRoomWorkingHoursForDay/{closedId}");
        Assert.False((bool)closed["isSuccess"]!);
        var unknown = await _client.GetJsonAsync($"api/Masterdata/Branch/GetBranchAndRoomWorkingHoursForDay/{Guid.NewGuid()}");
        Assert.False((bool)unknown["isSuccess"]!);
    }

    [Fact]
    public async Task Rooms_are_found_by_branch_and_id_and_open_rooms_follow_the_service_day()
    {
        var branchId = await _client.CreateAsync("api/Masterdata/Branch", new { name = "Rooms branch" });
        var openId = await _client.CreateAsync("api/Masterdata/Room", new { name = "Open room", branchId, workingHours = Hours(Today, "08:00", "16:00") });
        var shutId = await _client.CreateAsync("api/Masterdata/Room", new { name = "Shut room", branchId });

        var rooms = await _client.GetJsonAsync($"api/Masterdata/Room/GetBranchesRooms?branchIds={branchId}");
        Assert.Equal(["Open room", "Shut room"], rooms["data"]!.AsArray().Select(x => (string)x!["name"]!));
        var byId = await _client.GetJsonAsync($"api/Masterdata/Room/GetByIds?ids={shutId}");
        Assert.Equal(shutId, (string)byId["data"]!.AsArray().Single()!["id"]!);
        var withBranch = await _client.GetJsonAsync("api/Masterdata/Room/GetRoomsSelectTwoListWithBranchId");
        Assert.Contains(withBranch["data"]!.AsArray(), x => (string)x!["id"]! == openId && (string)x["branchId"]! == branchId);
        var select = await _client.GetJsonAsync("api/Masterdata/Room/GetRoomsSelectTwoList");
        Assert.Contains("Shut room", select["data"]!.AsArray().Select(x => (string)x!["text"]!));

        // With no rooms listed, the branch counts as open today because Open room has hours for
        // today. Tomorrow nothing is open, and listing only Shut room, which has no hours, gives
        // false.
        Assert.True(await HasOpenRoomAsync(branchId, [], DateTime.Today));
        Assert.False(await HasOpenRoomAsync(branchId, [], DateTime.Today.AddDays(1)));
        Assert.False(await HasOpenRoomAsync(branchId, [shutId], DateTime.Today));
    }

    [Fact]
    public async Task Request_type_is_saved_with_its_handler_and_lists_branches_and_handler_types()
    {
        var branchId = await _client.CreateAsync("api/Masterdata/Branch", new { name = "Requests branch" });
        var id = await _client.CreateAsync("api/Masterdata/RequestTypeHandler", new { name = "Refund", branchId, handlerType = 1 });
        await _client.SendJsonAsync(HttpMethod.Put, $"api/Masterdata/RequestTypeHandler/{id}", new { name = "Refund", branchId, handlerType = 2, handlerUserId = branchId });

        var requestType = await _client.GetJsonAsync($"api/Masterdata/RequestTypeHandler/{id}");
        Assert.Equal(2, (int)requestType["data"]!["handlerType"]!);
        var list = await _client.GetJsonAsync("api/Masterdata/RequestTypeHandler/GetList?Filter=Ref");
        Assert.Equal(1, (int)list["data"]!["totalCount"]!);
        var branches = await _client.GetJsonAsync("api/Masterdata/RequestTypeHandler/GetBranchSelectTwoList");
        Assert.Contains(branchId, branches["data"]!.AsArray().Select(x => (string)x!["id"]!));
        var types = await _client.GetJsonAsync("api/Masterdata/RequestTypeHandler/GetHadlerTypeSelectTwoList");
        // This list comes back as a bare array of value and text pairs, not inside data.
        Assert.Equal(["1:Branch", "2:User"], types.AsArray().Select(x => $"{x!["value"]}:{x["text"]}"));
        await _client.SendJsonAsync(HttpMethod.Delete, $"api/Masterdata/RequestTypeHandler/{id}");
        Assert.False((bool)(await _client.GetJsonAsync($"api/Masterdata/RequestTypeHandler/{id}"))["isSuccess"]!);

        // Adds a stub user at index 5 whose only permission is Masterdata.RequestsSettings; since
        // each policy name is checked as a permission, that user reads the list while creating a
        // request type is answered with 403.
        using var withReader = factory.WithWebHostBuilder(b => b.UseSetting("StubIdentity:Users:5:Id", Guid.NewGuid().ToString())
            .UseSetting("StubIdentity:Users:5:UserName", "requests.reader").UseSetting("StubIdentity:Users:5:Permissions:0", "Masterdata.RequestsSettings"));
        var reader = withReader.CreateClient("requests.reader");
        await reader.GetJsonAsync("api/Masterdata/RequestTypeHandler/GetList");
        var created = await reader.PostAsJsonAsync("api/Masterdata/RequestTypeHandler", new { name = "Refund", branchId, handlerType = 1 });
        Assert.Equal(HttpStatusCode.Forbidden, created.StatusCode);
    }

    private static DayOfWeek Tomorrow => DateTime.Now.AddDays(1).DayOfWeek;

    /// <summary>
    /// Builds a one-day working-hours array; the DayOfWeek goes out as its number, Monday as 1.
    /// </summary>
    private static object[] Hours(DayOfWeek day, string from, string to)
    {
        return [new { day, from, to }];
    }

    private async Task<bool> HasOpenRoomAsync(string branchId, string[] roomIds, DateTime serviceDate)
    {
        var body = new Dictionary<string, string[]> { [branchId] = roomIds };
        // Only the dictionary goes in the JSON body: the MVC stub's convention moves at most one
        // POST parameter to the body and skips types convertible from string, such as DateTime.
        var result = await _client.SendJsonAsync(HttpMethod.Post, $"api/Masterdata/Room/HasAnyOpenRoomsInBranches?serviceDate={serviceDate:yyyy-MM-dd}", body);
        return (bool)result["data"]!;
    }
}
