/*
 * Drives the app through PhoneTest's typed commands, one test per user job, each on its own data
 * folder and in-process server. Tests that need state call NewPhone first, fill the local store
 * through Db or post with PostToServer, and only then call Start, so the app finds that state as
 * it starts. Results are read from the drawn Screen, from Output, where alerts are written, and
 * from Server.Requests.
 */
using RennoRen.Helpers;
using RennoRen.Model;
using SkiaSharp;

namespace RennoRen.Tests;

/// <summary>
/// One test a job of shared/JOBS.md, each from the app's start.
/// </summary>
public class JobTests : PhoneTest
{
    const string Bridge = "ترمیم پل";

    [Fact]
    public void StartShowsTilesAndBottomBar()
    {
        Start();
        string screen = Screen;
        // The four home tiles are matched by their image file names and the bottom bar by its
        // three icon codes.
        foreach (string part in new[] { "home_recent1.png", "home_add1.png", "home_tracking1.png", "home_myrequest1.png", "<icon E145>", "<icon E88E>", "<icon E7FD>" })
            Assert.Contains(part, screen);
    }

    [Fact]
    public void WaitingRequestIsSentAtStart()
    {
        NewPhone();
        Wait(Db.SaveItemAsync(new Message { Id = 5, Note = "waiting", CompId = 130 }));
        Wait(Db.SaveAttachment(new Attchment { Mid = 5, Data = [1, 2, 3], Filename = "a.jpg" }));
        // A request the server took earlier whose attachment upload failed.
        PostToServer("taken");
        Message taken = Server.Requests[0].Message;
        // Row 6 carries the server's ids for that request, so at start only its attachment is
        // uploaded, to the existing request, and no new request is posted for it.
        Wait(Db.SaveItemAsync(new Message { Id = 6, MessageId = taken.MessageId, TrackingId = taken.TrackingId, CompId = 130 }));
        Wait(Db.SaveAttachment(new Attchment { Mid = 6, Data = [4], Filename = "b.jpg" }));
        Start();

        Message row = Wait(Db.GetItemAsync(5));
        // Two requests in all: request 0 is the earlier post, now holding attachment [4], and
        // request 1 is row 5 posted at start; row 5 then takes the ids the server gave it and no
        // attachment stays waiting.
        Assert.Equal(2, Server.Requests.Count);
        var held = Server.Requests[1];
        Assert.Equal(held.Message.MessageId, row.MessageId);
        Assert.Equal(held.Message.TrackingId, row.TrackingId);
        Assert.Equal([1, 2, 3], Assert.Single(held.Attachments).Data);
        Assert.Equal([4], Assert.Single(Server.Requests[0].Attachments).Data);
        Assert.Empty(Wait(Db.GetWatingAttachments()));
    }

    [Fact]
    public void NewRequestIsSentWithTheProfileContact()
    {
        NewPhone();
        Wait(Db.SaveProfileAsync(new Profile { FirstName = "Ali", LastName = "Rezaei", Mobile = "0912" }));
        Start();
        NewRequest(Bridge, "the bridge is broken");
        Type("entAddress", "Main st");
        Tap("ok.png");

        var held = Assert.Single(Server.Requests).Message;
        // The Bridge subject is expected to give GroupId 12, and the contact name is the profile's
        // first and last names joined by a space.
        Assert.Equal((12, "the bridge is broken", "Main st", "Ali Rezaei", "0912"), (held.GroupId, held.Note, held.Address, held.CitName, held.Mobile));
        Assert.Contains($"کد رهگیری : {held.TrackingId}", Output.ToString());
        Assert.Equal(held.TrackingId, Assert.Single(Wait(Db.GetItemsAsync())).TrackingId);

        // A second request with an empty note is refused with an alert and adds no row to the
        // local store.
        NewRequest(Bridge, "");
        Tap("ok.png");
        Assert.Contains("alert: اخطار", Output.ToString());
        Assert.Single(Wait(Db.GetItemsAsync()));
    }

    [Fact]
    public void MapTapSetsThePoint()
    {
        Start();
        NewRequest(Bridge, "here");
        // Opening the map without tapping it leaves the starting pin, and that spot becomes the
        // Point, written as latitude and longitude joined by a comma.
        Tap("ثبت موقعیت روی نقشه");
        Assert.Contains("pin 36.01267,50.423678", Screen);
        Assert.DoesNotContain("app error", Output.ToString());
        Do("back");
        Tap("ok.png");
        Assert.Equal("36.01267,50.423678", Assert.Single(Server.Requests).Message.Point);

        NewRequest(Bridge, "there");
        Tap("ثبت موقعیت روی نقشه");
        // The map command taps the map, so the pin and then the sent Point move to the tapped
        // spot.
        Do("map 36.5 50.25");
        Assert.Contains("pin 36.5,50.25", Screen);
        Do("back");
        Tap("ok.png");
        Assert.Equal("36.5,50.25", Server.Requests[1].Message.Point);
    }

    [Fact]
    public void PhotosAreSentQuickOrWhole()
    {
        string file = Path.Combine(Folder, "big.jpg");
        // A blank 2000 by 1000 JPEG written to the test folder is the picked photo for every add.
        using (var bitmap = new SKBitmap(2000, 1000))
        using (var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 90))
            File.WriteAllBytes(file, data.ToArray());
        Start();
        NewRequest(Bridge, "photos");
        Tap("پیوست تصاویر");
        void Add(string button, string answer)
        {
            Do($"photo {file}");
            Tap(button);
            Do($"answer {answer}");
        }
        // Each Add picks the file, taps one of the two add buttons and answers the prompt; three
        // adds less the one removed leave 2, eight more make 10, and an eleventh is refused with
        // the limit alert.
        Add("<icon E412>", "ارسال سریع");
        Add("<icon E3F4>", "ارسال بدون فشرده سازی");
        Add("<icon E412>", "ارسال سریع");
        Tap("حذف تصویر", last: true);
        Assert.Equal(2, Screen.Split("حذف تصویر").Length - 1);
        for (int i = 0; i < 8; i++)
            Add("<icon E3F4>", "ارسال بدون فشرده سازی");
        Do($"photo {file}");
        Tap("<icon E412>");
        Assert.Contains("حداکثر فایل قابل ارسال 10 عدد می باشد", Output.ToString());
        Assert.Equal(10, Screen.Split("حذف تصویر").Length - 1);

        Do("back");
        Tap("ok.png");
        var attachments = Assert.Single(Server.Requests).Attachments;
        Assert.Equal(10, attachments.Count);
        // The first attachment was a quick send and comes back scaled to 1500 by 750, while the
        // second, sent whole, matches the file byte for byte.
        using var quick = SKBitmap.Decode(attachments[0].Data);
        Assert.Equal((1500, 750), (quick.Width, quick.Height));
        Assert.Equal(File.ReadAllBytes(file), attachments[1].Data);
    }

    [Fact]
    public void RecentPageLoadsTheNextPageAtTheEnd()
    {
        NewPhone();
        for (int i = 0; i < 12; i++)
            PostToServer($"report {i}");
        Start();
        Tap("home_recent1.png");
        Assert.Contains("list: 10 items", Screen);
        string list = Number(Screen.Split('\n').First(l => l.Contains("list:")));
        // A load that fails while the server can't be reached is asked for again on the next scroll.
        string address = Constatnts.ApiBaseAddress;
        // A path added to the base address makes the next page load fail; the list stays at 10 and
        // the same page is asked for on the following scroll, bringing it to 12.
        Constatnts.ApiBaseAddress = address + "/offline";
        Do($"scroll {list}");
        Constatnts.ApiBaseAddress = address;
        Assert.Contains("list: 10 items", Screen);
        Do($"scroll {list}");
        Assert.Contains("list: 12 items", Screen);
    }

    [Fact]
    public void TrackingShowsTheRequestOrWhyNot()
    {
        NewPhone();
        long code = PostToServer("lamp is out", 152);
        Start();
        Tap("home_tracking1.png");
        Type("entTrak", code.ToString());
        Tap("<icon E8B6>");
        string screen = Screen;
        foreach (string part in new[] { "مرمت  و تعمیر چراغ راهنمايي", DateTime.Now.ToPersinSmallDate(), "lamp is out", "در انتظار بررسی" })
            Assert.Contains(part, screen);

        // A code one past the posted one gets no data from the server, and the page shows a
        // message of its own instead of the request.
        Type("entTrak", (code + 1).ToString());
        Tap("<icon E8B6>");
        Assert.Contains("کد رهگیری معتبر نیست", Screen);

        // Wait takes a Task<T>, so ContinueWith turns the stop into a Task<int>; with the server
        // gone the same search shows yet another message.
        Wait(Server.StopAsync().ContinueWith(_ => 0));
        Tap("<icon E8B6>");
        Assert.Contains("امکان ارتباط با سرور مقدور نیست", Screen);
    }

    [Fact]
    public void MyRequestsListsAndDeletes()
    {
        NewPhone("http://127.0.0.1:9/api");
        Wait(Db.SaveItemAsync(new Message { Id = 1, Note = "sent", TrackingId = 77 }));
        Wait(Db.SaveItemAsync(new Message { Id = 2, Note = "waiting" }));
        Start();
        Tap("home_myrequest1.png");
        Assert.Contains("کد رهگیری : 77", Screen);
        Assert.Contains("ارسال نشده", Screen);

        // The last delete button is message 2's, so only message 1 stays in the store.
        Tap("حذف", last: true);
        Assert.DoesNotContain("waiting", Screen);
        Assert.Equal(1, Assert.Single(Wait(Db.GetItemsAsync())).Id);
    }

    [Fact]
    public void DetailsShowTheRequestAndOpenItsTracking()
    {
        NewPhone();
        long code = PostToServer("tree fell", 86);
        Wait(Db.SaveItemAsync(new Message { Id = 3, Note = "tree fell", Address = "Park st", CitName = "Ali", Mobile = "0912", TrackingId = code }));
        Wait(Db.SaveAttachment(new Attchment { Mid = 3, FullPath = "/photos/tree.jpg" }));
        Start();
        Tap("home_myrequest1.png");
        Tap("tree fell");
        string screen = Screen;
        foreach (string part in new[] { "== DetailsPage", code.ToString(), "tree fell", "Park st", "Ali", "0912", "image /photos/tree.jpg" })
            Assert.Contains(part, screen);

        // The tracking button opens the tracking page with the code already typed and the
        // request's subgroup title shown.
        Tap("tracking.png");
        Assert.Contains($"entTrak: \"{code}\"", Screen);
        Assert.Contains("گزارش قطع درخت", Screen);
    }

    [Fact]
    public void ProfileIsKeptAndFillsNewRequests()
    {
        Start();
        Tap("<icon E7FD>");
        Type("entFirstName", "Sara");
        Type("entLastName", "Ahmadi");
        Do($"choose {Input("pickGender")} زن");
        Type("entMobile", "0935");
        Type("entEmail", "sara@example.org");
        Tap("ok.png");
        Assert.Contains("== MainPage", Screen);

        Tap("<icon E7FD>");
        // The profile page reloads what was saved, and a later new request takes its name and
        // mobile from it.
        Assert.Contains("entFirstName: \"Sara\"", Screen);
        Assert.Contains("pickGender: \"زن\"", Screen);
        Assert.Contains("entEmail: \"sara@example.org\"", Screen);
        Type("entFirstName", "Sima");
        Tap("ok.png");
        Tap("<icon E7FD>");
        Assert.Contains("entFirstName: \"Sima\"", Screen);
        Do("back");
        Tap("home_add1.png");
        Assert.Contains("entCitName: \"Sima Ahmadi\"", Screen);
        Assert.Contains("entMobile: \"0935\"", Screen);
    }

    [Fact]
    public void AboutOpensPrivacyAndBack()
    {
        Start();
        Tap("<icon E88E>");
        Assert.Contains(Constatnts.About[..40], Screen);
        Tap("حریم خصوصی");
        Assert.Contains("به حریم خصوصی کاربران خود احترام", Screen);
        Do("back");
        Assert.Contains("== AboutPage", Screen);
    }
}
