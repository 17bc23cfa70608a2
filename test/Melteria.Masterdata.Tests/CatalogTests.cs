/*
 * Drives the catalog endpoints for files, modalities, services and service prices over HTTP as the
 * admin client, checking each round trip through the JSON helpers in MasterdataFactory.cs. All
 * tests in the class share one MasterdataFactory and so one database, so records made by one test
 * stay visible to the others. Counts and single-result assertions rely on each test using names
 * and codes the others do not. Spreadsheet imports are built in memory with MiniExcel and posted
 * as multipart forms through Form.
 */
using System.Net.Http.Headers;
using MiniExcelLibs;

namespace Melteria.Masterdata.Tests;

public class CatalogTests(MasterdataFactory factory) : IClassFixture<MasterdataFactory>
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets a fresh admin client,
    /// while the factory and its database are the shared fixture.
    /// </summary>
    private readonly HttpClient _client = factory.CreateClient("admin");

    [Fact]
    public async Task File_is_uploaded_downloaded_and_kept_as_a_record()
    {
        // Seventeen bytes; the size check at the end of the test expects this count, because the
        // JSON create sends the same array.
        var bytes = "%PDF-1.7 referral"u8.ToArray();
        // The upload is multipart, so it bypasses the JSON helpers; its id is read from the top
        // level of the body, and its status code is not asserted.
        var upload = await _client.PostAsync("api/Masterdata/File/Upload", Form(bytes, "referral.pdf", "application/pdf"));
        var id = (string)System.Text.Json.Nodes.JsonNode.Parse(await upload.Content.ReadAsStringAsync())!["id"]!;

        var download = await _client.GetAsync($"api/Masterdata/File/Download?id={id}");
        Assert.Equal("application/pdf", download.Content.Headers.ContentType!.MediaType);
        Assert.Equal(bytes, await download.Content.ReadAsByteArrayAsync());
        // DownloadFile returns a pair serialized as item1 and item2: the stored record and the
        // content, which System.Text.Json writes as a Base64 string, hence the comparison with
        // Convert.ToBase64String.
        var record = await _client.GetJsonAsync($"api/Masterdata/File/DownloadFile/{id}");
        Assert.Equal("referral.pdf", (string)record["item1"]!["name"]!);
        Assert.Equal(Convert.ToBase64String(bytes), (string)record["item2"]!);

        // The JSON body also carries the array as Base64 text (24 characters for these 17 bytes);
        // the stored size must be the decoded length of 17, not the text length.
        var createdId = await _client.CreateAsync("api/Masterdata/File", new { name = "note.txt", contentType = "text/plain", content = bytes });
        Assert.Equal(bytes.Length, (int)(await _client.GetJsonAsync($"api/Masterdata/File/{createdId}"))["data"]!["size"]!);
    }

    [Fact]
    public async Task Modality_is_listed_by_group_and_its_questioner_file_is_removed_once()
    {
        var groups = await _client.GetJsonAsync("api/Masterdata/ModalityGroupLookup/GetModalitiesGroupSelectTwoList");
        // Takes whichever seeded modality group comes first; the test only needs an existing group
        // id.
        var modalityGroupId = (string)groups["data"]![0]!["id"]!;
        var questionerFileId = Guid.NewGuid().ToString();
        var id = await _client.CreateAsync("api/Masterdata/Modality", new { name = "CT", modalityGroupId, questionerFileId });
        // MRI goes into an unrelated group, so the group lookup below must leave it out, while the
        // plain select list at the end counts both modalities.
        await _client.CreateAsync("api/Masterdata/Modality", new { name = "MRI", modalityGroupId = Guid.NewGuid() });

        var byGroup = await _client.GetJsonAsync($"api/Masterdata/Modality/GetListByModalityGroup?modalityGroupIds={modalityGroupId}");
        Assert.Equal(id, (string)byGroup["data"]!.AsArray().Single()!["id"]!);
        // This endpoint answers a bare array of file ids rather than a data wrapper, hence
        // fileIds[0].
        var fileIds = await _client.GetJsonAsync($"api/Masterdata/Modality/GetQuestionerModalityFileId?ModalityIds={id}");
        Assert.Equal(questionerFileId, (string)fileIds[0]!);
        // Removal answers a bare boolean: true when a questioner file was cleared, false on the
        // repeat because nothing is left, after which the file id list is empty.
        Assert.True((bool)(await _client.SendJsonAsync(HttpMethod.Put, $"api/Masterdata/Modality/RemoveQuestionerModality?id={id}"))!);
        Assert.False((bool)(await _client.SendJsonAsync(HttpMethod.Put, $"api/Masterdata/Modality/RemoveQuestionerModality?id={id}"))!);
        Assert.Empty((await _client.GetJsonAsync($"api/Masterdata/Modality/GetQuestionerModalityFileId?ModalityIds={id}")).AsArray());
        Assert.Equal(2, (await _client.GetJsonAsync("api/Masterdata/Modality/GetModalitiesSelectTwoList"))["data"]!.AsArray().Count);
        Assert.Equal("Modality.xlsx", (await _client.GetAsync("api/Masterdata/Modality/Export")).Content.Headers.ContentDisposition!.FileName);
    }

    [Fact]
    public async Task Services_are_found_by_term_parent_additional_services_and_preparation()
    {
        var parentId = await _client.CreateAsync("api/Masterdata/Service", new { name = "Abdomen ultrasound", code = "US-ABD" });
        // The child names the parent both as parentId and as its only additional required service,
        // so the parent has a child and must drop out of the no-children list.
        var childId = await _client.CreateAsync("api/Masterdata/Service", new
        {
            name = "Liver ultrasound", code = "US-LIV", parentId, preparation = "Fast for 6 hours", additionalRequiredServiceIds = new[] { parentId }
        });

        // The term US-L matches the child's code US-LIV but not the parent's US-ABD, so exactly
        // one result comes back.
        var found = await _client.GetJsonAsync("api/Masterdata/Service/GetServicesForAutoComplete?term=US-L");
        Assert.Equal(childId, (string)found["data"]!["results"]!.AsArray().Single()!["id"]!);
        // An empty term still returns results, and the parent must be among them.
        var all = await _client.GetJsonAsync("api/Masterdata/Service/GetServicesForAutoComplete?term=");
        Assert.Contains(parentId, all["data"]!["results"]!.AsArray().Select(x => (string)x!["id"]!));
        var leaves = await _client.GetJsonAsync("api/Masterdata/Service/GetServiceWithNoChildren");
        Assert.DoesNotContain(parentId, leaves["data"]!.AsArray().Select(x => (string)x!["id"]!));
        var additional = await _client.GetJsonAsync($"api/Masterdata/Service/GetAdditionalRequiredServices?id={childId}");
        Assert.Equal(parentId, (string)additional["data"]![0]!);
        // Only the child has a preparation, so asking for both ids yields a single entry.
        var preparations = await _client.SendJsonAsync(HttpMethod.Post, "api/Masterdata/Service/GetPreparationsByServiceIds", new[] { parentId, childId });
        Assert.Equal("Fast for 6 hours", (string)preparations["data"]!.AsArray().Single()!["preparation"]!);
        Assert.Equal("Service.xlsx", (await _client.GetAsync("api/Masterdata/Service/Export")).Content.Headers.ContentDisposition!.FileName);
    }

    [Fact]
    public async Task Service_import_saves_every_row_or_none()
    {
        // The second row has an empty Preparation, which the import still accepts.
        var imported = await ImportAsync(new { Name = "Knee MRI", Code = "MR-KNE", Preparation = "Remove metal" }, new { Name = "Hip MRI", Code = "MR-HIP", Preparation = "" });
        Assert.True((bool)imported["isSuccess"]!);
        // The second row has an empty Name, so the whole import is refused and Spine MRI, though
        // valid, must not be saved either.
        var refused = await ImportAsync(new { Name = "Spine MRI", Code = "MR-SPI", Preparation = "" }, new { Name = "", Code = "MR-NON", Preparation = "" });
        Assert.False((bool)refused["isSuccess"]!);

        var services = await _client.GetJsonAsync("api/Masterdata/Service/GetServicesForAutoComplete?term=MR-");
        // Only the two rows from the accepted import match MR-; the sequence is compared in order,
        // so Hip MRI must come before Knee MRI.
        Assert.Equal(["Hip MRI", "Knee MRI"], services["data"]!["results"]!.AsArray().Select(x => (string)x!["text"]!));
    }

    [Fact]
    public async Task Service_price_is_saved_listed_by_service_name_and_exported()
    {
        var serviceId = await _client.CreateAsync("api/Masterdata/Service", new { name = "Dental panoramic" });
        var id = await _client.CreateAsync("api/Masterdata/ServicePrice", new { serviceId, currencyId = Guid.NewGuid(), price = 40m });
        // The update replaces price 40 with 45.5 and sends a new currency id; the list below must
        // show only the updated price.
        await _client.SendJsonAsync(HttpMethod.Put, $"api/Masterdata/ServicePrice/{id}", new { serviceId, currencyId = Guid.NewGuid(), price = 45.5m });

        // Filter=panoramic matches the name of the linked service, not a field of the price record
        // itself.
        var list = await _client.GetJsonAsync("api/Masterdata/ServicePrice/GetList?Filter=panoramic");
        Assert.Equal(45.5m, (decimal)list["data"]!["items"]!.AsArray().Single()!["price"]!);
        Assert.Equal("ServicePrice.xlsx", (await _client.GetAsync("api/Masterdata/ServicePrice/Export")).Content.Headers.ContentDisposition!.FileName);
        await _client.SendJsonAsync(HttpMethod.Delete, $"api/Masterdata/ServicePrice/{id}");
        Assert.Equal(0, (int)(await _client.GetJsonAsync("api/Masterdata/ServicePrice/GetList?Filter=panoramic"))["data"]!["totalCount"]!);
    }

    /// <summary>
    /// MiniExcel takes the header row from the anonymous objects' property names (Name, Code,
    /// Preparation). SendJsonAsync asserts a success status, so a refused import must still answer
    /// 2xx and report failure through isSuccess.
    /// </summary>
    private async Task<System.Text.Json.Nodes.JsonNode> ImportAsync(params object[] rows)
    {
        var sheet = new MemoryStream();
        await sheet.SaveAsAsync(rows);
        var request = new HttpRequestMessage(HttpMethod.Post, "api/Masterdata/Service/Import") { Content = Form(sheet.ToArray(), "services.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet") };
        return await _client.SendJsonAsync(request);
    }

    /// <summary>
    /// Builds a multipart body with one part named file that carries the given file name and
    /// content type; CoveragePlanTests reuses it for its upload.
    /// </summary>
    public static MultipartFormDataContent Form(byte[] bytes, string fileName, string contentType)
    {
        var file = new ByteArrayContent(bytes);
        file.Headers.ContentType = new MediaTypeHeaderValue(contentType);
        return new MultipartFormDataContent { { file, "file", fileName } };
    }
}
