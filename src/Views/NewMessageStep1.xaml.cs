/*
 * Collects a new request: the subject, the note, the address, and contact fields prefilled from
 * the stored profile. The map and photo pages are pushed with the same shared service, and sending
 * later reads the position and the attached photos from it. Sending first saves the request and
 * its photos locally, then clears the photos from the service. After that it goes through
 * MainPage.SendMessage and returns to the root page whatever the outcome.
 */
using System.Globalization;
using RennoRen.Data;
using RennoRen.Helpers;
using RennoRen.Model;
using RennoRen.Services;

namespace RennoRen.Views;

public partial class NewMessageStep1 : ContentPage
{
    private readonly IBaseService baseService;

    public NewMessageStep1(IBaseService baseService)
    {
        InitializeComponent();
        this.baseService = baseService;
        pickSubject.ItemsSource = new Subjects().GetAll();
        Init();
    }

    /// <summary>
    /// Fills the contact fields from the stored profile; the resident may still change or clear
    /// them before sending.
    /// </summary>
    private async void Init()
    {
        Profile profile = await new CitizenDataBase().GetProfile();
        if (profile == null) return;
        // Trim drops the joining space when one name is missing, so a profile with only a first
        // name gives that name alone; with both missing the field is empty.
        entCitName.Text = $"{profile.FirstName} {profile.LastName}".Trim();
        entMobile.Text = profile.Mobile;
        entTel.Text = profile.Tel;
        entEmail.Text = profile.Email;
    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    private async void map_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new MapPage(baseService), true);
    }

    private async void photo_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new PhotoPage(baseService), true);
    }

    /// <summary>
    /// Stores the request and its photos on the phone first, then sends it; when the server can't
    /// be reached it stays stored and the home page sends it at the next start.
    /// </summary>
    private async void send_Tapped(object sender, TappedEventArgs e)
    {
        // The pattern both checks that a subject is picked and casts it; a note of only spaces
        // counts as missing.
        if (pickSubject.SelectedItem is not Subjects subject || string.IsNullOrWhiteSpace(edtNote.Text))
        {
            await DisplayAlert("اخطار", "لطفا موضوع و شرح درخواست را وارد کنید", "تایید");
            return;
        }
        var db = new CitizenDataBase();
        // The local Id is the current tick count, and the attachments saved below point to it
        // through Mid. Point uses the invariant culture, so the decimal mark is always a dot and
        // the comma only separates latitude and longitude, as in 35.7,51.4.
        Message message = new()
        {
            Id = DateTime.Now.Ticks,
            GroupId = subject.GroupId,
            Note = edtNote.Text,
            Address = entAddress.Text,
            CitName = entCitName.Text,
            Mobile = entMobile.Text,
            Tel = entTel.Text,
            Email = entEmail.Text,
            Point = string.Create(CultureInfo.InvariantCulture, $"{baseService.Lat},{baseService.Lon}"),
            CompId = Constatnts.CompanyId,
        };
        // The message is stored before its attachments, so the request stays on the phone even if
        // sending fails.
        await db.SaveItemAsync(message);
        foreach (CalretroAttchmentDB a in baseService.Attach)
        {
            await db.SaveAttachment(new Attchment
            {
                Data = a.Data,
                Filename = a.Name,
                FullPath = a.FullPath,
                COMPID = Constatnts.CompanyId,
                Mid = message.Id,
            });
        }
        // The photos are already copied into the database, so clearing them here lets the next
        // request start with none.
        baseService.CLearAttach();
        // The tracking code shown is read from message after SendMessage returns true.
        if (await MainPage.SendMessage(baseService, db, message))
            await DisplayAlert("پیام", $"درخواست شما ثبت شد. کد رهگیری : {message.TrackingId}", "تایید");
        else
            await DisplayAlert("پیام", "امکان ارتباط با سرور مقدور نیست. درخواست شما ذخیره شد و هنگام اتصال به اینترنت ارسال می شود", "تایید");
        await Navigation.PopToRootAsync();
    }
}
