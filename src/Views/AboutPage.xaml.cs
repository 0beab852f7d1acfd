/*
 * Shows the stored about text and lets the person go back or open the privacy page, which is
 * pushed with animation.
 */
using RennoRen.Helpers;

namespace RennoRen.Views;

public partial class AboutPage : ContentPage
{
    public AboutPage()
    {
        InitializeComponent();
        lblAbout.Text = Constatnts.About;
    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    private async void privacy_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new PrivacyPage(), true);
    }
}
