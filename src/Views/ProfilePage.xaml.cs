/*
 * Edits the stored profile. It loads the profile into the fields if one exists, and on save copies
 * the fields back, saves them through the local database, confirms and goes back.
 */
using RennoRen.Data;
using RennoRen.Model;
using RennoRen.Services;

namespace RennoRen.Views;

public partial class ProfilePage : ContentPage
{
    private readonly IBaseService baseService;
    /// <summary>
    /// Save writes back into this object, so when a stored profile was loaded, any of its fields
    /// that the form doesn't show are kept.
    /// </summary>
    private Profile profile = new();

    public ProfilePage(IBaseService baseService)
    {
        InitializeComponent();
        this.baseService = baseService;
        Init();
    }

    private async void Init()
    {
        // With no stored profile the fields stay empty and the first save inserts one.
        Profile stored = await new CitizenDataBase().GetProfile();
        if (stored == null) return;
        profile = stored;
        entFirstName.Text = profile.FirstName;
        entLastName.Text = profile.LastName;
        // SelectedItem is matched against the picker's items; a stored gender that isn't one of
        // them leaves nothing selected.
        pickGender.SelectedItem = profile.Gender;
        entMobile.Text = profile.Mobile;
        entTel.Text = profile.Tel;
        entEmail.Text = profile.Email;
    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    private async void save_Tapped(object sender, TappedEventArgs e)
    {
        profile.FirstName = entFirstName.Text;
        profile.LastName = entLastName.Text;
        // The as cast gives null when nothing is picked, so saving then clears the stored gender.
        profile.Gender = pickGender.SelectedItem as string;
        profile.Mobile = entMobile.Text;
        profile.Tel = entTel.Text;
        profile.Email = entEmail.Text;
        await new CitizenDataBase().SaveProfileAsync(profile);
        await DisplayAlert("پیام", "اطلاعات شما ذخیره شد", "تایید");
        await Navigation.PopAsync();
    }
}
