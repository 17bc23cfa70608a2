/*
 * Checks that local users are built from the stub identity configuration when the host starts and
 * are queried by role. It also checks that a restart with changed configuration updates the users
 * and logs each change. Both tests share the fixture database. The restarted host from
 * WithWebHostBuilder works on the same file, since it sees the branch created through the original
 * host.
 */
using Microsoft.AspNetCore.Hosting;

namespace Melteria.Masterdata.Tests;

public class LocalUserTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    private const string Route = "api/Masterdata/localusers";
    private const string PhysicianId = "3a1f0000-0000-0000-0000-000000000003";

    [Fact]
    public async Task Identity_users_are_synchronized_at_start_and_looked_up_by_role()
    {
        var client = factory.CreateClient("admin");
        // LocalUsersList has no data wrapper: totalCount and items sit at the top level, unlike
        // the lookups below.
        Assert.Equal(5, (int)(await client.GetJsonAsync($"{Route}/LocalUsersList"))["totalCount"]!);
        // Filter=lina finds dr.haddad, so the filter reaches the display name Lina Haddad and not
        // just the user name.
        Assert.Equal("dr.haddad", (string)(await client.GetJsonAsync($"{Route}/LocalUsersList?Filter=lina"))["items"]![0]!["userName"]!);
        var logs = await client.GetJsonAsync($"{Route}/GetLocalUsersList?MaxResultCount=50");
        Assert.Contains(logs["items"]!.AsArray(), l => (string)l!["userName"]! == "dr.haddad" && (string)l["action"]! == "Created");

        Assert.Equal(["Lina Haddad"], Texts(await client.GetJsonAsync($"{Route}/GetPerformingPhysicianForAutoComplete?term=hadd"), "results"));
        // Omar Nasser exists but appears only in the responsible sales list, so the physician
        // search for Omar comes back empty.
        Assert.Empty(Texts(await client.GetJsonAsync($"{Route}/GetPerformingPhysicianForAutoComplete?term=Omar"), "results"));
        Assert.Equal(["Lina Haddad"], Texts(await client.GetJsonAsync($"{Route}/GetPerformingPhysicianForAutoComplete"), "results"));
        Assert.Equal(["Lina Haddad"], Texts(await client.GetJsonAsync($"{Route}/GetPerformingPhysicianSelectTwoList"), null));
        Assert.Equal(PhysicianId, (string)(await client.GetJsonAsync($"{Route}/GetPerformingPhysicianUserIdList"))["data"]![0]!);
        Assert.Equal(["Omar Nasser"], Texts(await client.GetJsonAsync($"{Route}/GetResponsibleSalesSelectTwoList"), null));
        // The text Rana Saleh does not contain handler, so this term is matched on something other
        // than the returned text.
        Assert.Equal(["Rana Saleh"], Texts(await client.GetJsonAsync($"{Route}/GetRequestHandlersUsersForAutoComplete?term=handler"), "results"));
    }

    [Fact]
    public async Task Changed_identity_user_is_updated_and_logged_at_next_start_and_gets_its_branches()
    {
        var branchId = await factory.CreateClient("admin").CreateAsync("api/Masterdata/Branch", new { name = "Admin branch" });
        // Index 0 gets the new branch, and index 5 adds a sixth stub user named unnamed after the
        // five already configured.
        using var restarted = factory.WithWebHostBuilder(b => b.UseSetting("StubIdentity:Users:0:BranchIds:0", branchId)
            .UseSetting("StubIdentity:Users:5:Id", Guid.NewGuid().ToString()).UseSetting("StubIdentity:Users:5:UserName", "unnamed"));
        var client = restarted.CreateClient("admin");

        var branches = await client.GetJsonAsync("api/Masterdata/Branch/GetUserBranchesSelectTwoList");
        Assert.Equal(branchId, (string)branches["data"]!.AsArray().Single()!["id"]!);
        var logs = (await client.GetJsonAsync($"{Route}/GetLocalUsersList"))["items"]!.AsArray();
        // The two newest log entries are the restart's changes; their relative order is not fixed,
        // so they are sorted before comparing.
        Assert.Equal(["admin Updated", "unnamed Created"], logs.Take(2).Select(l => $"{l!["userName"]} {l["action"]}").Order());
        // admin now has two entries: the Created log from the first start and the Updated log from
        // the restart.
        Assert.Equal(2, (int)(await client.GetJsonAsync($"{Route}/GetLocalUsersList?Filter=admin"))["totalCount"]!);
        Assert.Contains((await client.GetJsonAsync($"{Route}/LocalUsersList"))["items"]!.AsArray(), u => (string)u!["userName"]! == "unnamed");
    }

    /// <summary>
    /// Reads the text field of each entry, taken either from data itself or from the named list
    /// inside data.
    /// </summary>
    private static IEnumerable<string> Texts(System.Text.Json.Nodes.JsonNode result, string? list)
    {
        var data = result["data"]!;
        return (list == null ? data : data[list]!).AsArray().Select(x => (string)x!["text"]!);
    }
}
