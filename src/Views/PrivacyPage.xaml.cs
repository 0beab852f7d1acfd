/*
 * Page loaded from XAML; a tap pops it off the navigation stack.
 */
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;
using System;

namespace RennoRen.Views;

public partial class PrivacyPage : ContentPage
{
    public PrivacyPage()
	{
		InitializeComponent();
	}

    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
       // Returns to the page that pushed this one.
       await this.Navigation.PopAsync();
    }

}
