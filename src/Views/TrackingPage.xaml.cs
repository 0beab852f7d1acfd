/*
 * Looks up a tracking code on the server and shows what it finds. A positive id passed to the
 * constructor fills the entry box and starts a lookup, and tapping search repeats it with whatever
 * is typed. Each lookup either shows four result fields and hides the error, or hides them and
 * shows an error.
 */
using RennoRen.Helpers;
using RennoRen.Model;
using RennoRen.Services;
using Microsoft.Maui.Controls.Shapes;

namespace RennoRen.Views;

public partial class TrackingPage : ContentPage
{
    private readonly IBaseService baseService;

    public TrackingPage(IBaseService baseService, long trackingid)
    {
        InitializeComponent();
        this.baseService = baseService;
        // Zero or negative ids leave the box empty and send no request.
        if (trackingid > 0)
        {
            entTrak.Text = trackingid.ToString();
            // The call is not awaited, so the page opens first and the fields fill in when the
            // response arrives.
            track();
        }

    }

    private async void track()
    {
        // Both the typed code and the company id go straight into the request path; the code is not
        // checked or trimmed first, so an empty box produces a path with an empty segment.
        var resp = await baseService.Get<Tracking>($"/Tracking/{entTrak.Text}/{Constatnts.CompanyId}");

        if (resp.Succeeded)
        {
            // A successful call with no data counts as an invalid code, not a connection failure.
            if (resp.Data != null)
            {
                enySubject.IsVisible = enyDate.IsVisible = enyNote.IsVisible = enyResult.IsVisible = true;
                enySubject.Label = resp.Data.SubGroupTitle;
                enyDate.Label = resp.Data.SubmitDate;
                enyNote.Label = resp.Data.Note;
                enyResult.Label = resp.Data.Response;
                enyError.IsVisible = false;
            }
            else
            {
                enySubject.IsVisible = enyDate.IsVisible = enyNote.IsVisible = enyResult.IsVisible = false;
                enyError.IsVisible = true;
                enyError.Label = "کد رهگیری معتبر نیست";
            }
        }
        else
        {
            enySubject.IsVisible = enyDate.IsVisible = enyNote.IsVisible = enyResult.IsVisible = false;
            enyError.IsVisible = true;
            enyError.Label = "امکان ارتباط با سرور مقدور نیست";
        }


    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    private async void tracking_Tapped(object sender, TappedEventArgs e)
    {
        track();
    }
}
