/*
 * Checks rules under the pages: the local store, the tracking-code converter, Persian date
 * conversion and Result parsing. The store test calls NewPhone first so the data folder exists
 * before CitizenDataBase is opened.
 */
using RennoRen.Convertor;
using RennoRen.Data;
using RennoRen.Helpers;
using RennoRen.Model;

namespace RennoRen.Tests;

public class RulesTests : PhoneTest
{
    [Fact]
    public async Task LocalStoreKeepsProfileQueueAndAttachmentsApart()
    {
        NewPhone();
        var db = new CitizenDataBase();

        var profile = new Profile { FirstName = "Ali" };
        await db.SaveProfileAsync(profile);
        // Saving the same profile twice updates its one row, so a new store instance reads the
        // second name.
        profile.FirstName = "Reza";
        await db.SaveProfileAsync(profile);
        Assert.Equal("Reza", (await new CitizenDataBase().GetProfile()).FirstName);

        await db.SaveItemAsync(new Message { Id = 1, TrackingId = 0 });
        await db.SaveItemAsync(new Message { Id = 2, TrackingId = 5005 });
        await db.SaveItemAsync(new Message { Id = 3, TrackingId = 0 });
        // Only rows with TrackingId 0 are waiting, so rows 1 and 3 come back and row 2 does not.
        Assert.Equal([1L, 3L], (await db.GetWatingItemsAsync()).Select(m => m.Id).OrderBy(i => i));

        await db.SaveAttachment(new Attchment { Mid = 1, Filename = "a.jpg" });
        await db.SaveAttachment(new Attchment { Mid = 3, Filename = "b.jpg" });
        await db.SaveAttachment(new Attchment { Mid = 1, Filename = "c.jpg" });
        // Attachments are found by Mid, so message 1 gets both of its files and none of message
        // 3's.
        Assert.Equal(["a.jpg", "c.jpg"], (await db.GetAttachment(1)).Select(a => a.Filename).OrderBy(f => f));
    }

    [Fact]
    public void TrackingConverterShowsCodeOrNotSent()
    {
        var converter = new TrackingConverter();
        Assert.Equal("کد رهگیری : 4321", converter.Convert(4321L, typeof(string), null, null));
        Assert.Equal("ارسال نشده", converter.Convert(0L, typeof(string), null, null));
    }

    [Fact]
    public void PersianDatesReadWithEachSeparatorAndWriteBack()
    {
        var expected = new DateTime(2023, 4, 4);
        // Slash, backslash and dash each read as a separator; writing back uses slashes and no
        // zero padding, so the month stays 1.
        Assert.Equal(expected, "1402/1/15".ToMiladiDate());
        Assert.Equal(expected, "1402\\1\\15".ToMiladiDate());
        Assert.Equal(expected, "1402-1-15".ToMiladiDate());
        Assert.Equal("1402/1/15", expected.ToPersinSmallDate());
    }

    [Fact]
    public void ResultThatDoesNotFitKeepsTheErrorMessage()
    {
        // Data holds a number where a list is expected, so the result fails yet keeps the server's
        // ErrorMessage.
        var result = Result<List<SomeMessage>>.Deserialize("{\"Data\":5,\"ErrorMessage\":\"no rows\"}");
        Assert.False(result.Succeeded);
        Assert.Equal("no rows", result.ErrorMessage);
    }
}
