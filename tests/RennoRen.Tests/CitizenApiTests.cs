/*
 * Runs the app's BaseService against a CitizenApiServer started fresh for each test, pointing the
 * static Constatnts.ApiBaseAddress at it before the test and stopping the server after. Post sends
 * one message with a fixed group, point and CompId; the tests read it back by tracking code and
 * page through recent messages.
 */
using CitizenApi;
using RennoRen.Helpers;
using RennoRen.Model;
using RennoRen.Services;

namespace RennoRen.Tests;

public class CitizenApiTests : IAsyncLifetime
{
    CitizenApiServer server;
    readonly BaseService service = new();

    public async Task InitializeAsync()
    {
        server = await CitizenApiServer.StartAsync();
        // The base address is static and shared by every BaseService; the assembly-wide
        // CollectionBehavior that turns off parallel runs keeps one test from repointing it under
        // another.
        Constatnts.ApiBaseAddress = server.BaseAddress;
    }

    public Task DisposeAsync() => server.StopAsync();

    Task<Result<MessageResult>> Post(string note) =>
        service.Post<MessageResult>(new Message { Note = note, GroupId = 8, Point = "36.1,50.2", CompId = 130 }, "/message");

    [Fact]
    public async Task PostedRequestIsFoundByItsTrackingCode()
    {
        MessageResult posted = (await Post("چاله در خیابان")).Data;

        var found = await service.Get<Tracking>($"/Tracking/{posted.TrackingId}/130");
        Assert.Equal("ترمیم و رفع مشکل آسفالت (لکه گیری، روکش آسفالت، شیب بندی و ...)", found.Data.SubGroupTitle);
        Assert.Equal("چاله در خیابان", found.Data.Note);
        Assert.Equal("36.1,50.2", found.Data.Point);

        // A tracking id the server never gave still succeeds, with null Data, while an empty id
        // segment fails.
        var unknown = await service.Get<Tracking>($"/Tracking/{posted.TrackingId + 1}/130");
        Assert.True(unknown.Succeeded);
        Assert.Null(unknown.Data);
        Assert.False((await service.Get<Tracking>("/Tracking//130")).Succeeded);
    }

    [Fact]
    public async Task RecentRequestsComeInPagesNewestFirst()
    {
        for (int i = 1; i <= 12; i++)
            await Post($"note {i}");

        var first = await service.Get<List<SomeMessage>>("/message?StartIndex=0&MaxIndexRow=10&CompID=130");
        // StartIndex counts pages, not rows: with 12 posts and 10 rows a page, page 0 holds notes
        // 12 down to 3 and page 1 only notes 2 and 1.
        var second = await service.Get<List<SomeMessage>>("/message?StartIndex=1&MaxIndexRow=10&CompID=130");
        Assert.Equal(10, first.Data.Count);
        Assert.Equal("note 12", first.Data[0].Note);
        Assert.Equal(["note 2", "note 1"], second.Data.Select(m => m.Note));
    }
}
