/*
 * Lets the user pick a location on a map and keeps it in the shared service. Lat and Lon start
 * from the service, or from the Constatnts defaults. Each appearance asks for location permission,
 * centres the map, drops a pin at those coordinates and writes them back. A map tap replaces the
 * pin and saves the tapped point.
 */
using RennoRen.Helpers;
using RennoRen.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;
using System;
using System.Collections.Generic;

namespace RennoRen.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MapPage : ContentPage
{
    private readonly IBaseService baseService;
    public double Lat { get; set; }
    public double Lon { get; set; }

    public List<Pin> Pins { get; set; } = [];
    public MapPage(IBaseService baseService)
    {
        InitializeComponent();
        // Binding to the page itself lets bindings resolve against Lat, Lon and Pins.
        BindingContext = this;

        this.baseService = baseService;
        Init();
    }

    private void Init()
    {
        // Only Lat is tested: a zero latitude counts as nothing saved, and both coordinates then
        // come from Constatnts.
        if ( baseService.Lat == 0)
        {
            Lat = Constatnts.lat;
            Lon = Constatnts.lon;
        }
        else
        {
            Lat = baseService.Lat;
            Lon = baseService.Lon; 
        }


    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        var status = await Permissions
          .CheckStatusAsync<Permissions.LocationWhenInUse>();

        if (status != PermissionStatus.Granted)
        {
            status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
        }

        // A refusal only shows a warning, and the map setup below still runs.
        if (status != PermissionStatus.Granted)
        {
            await DisplayAlert("اخطار", "نیاز به دسترسی نقشه می باشد!", "تایید");
        }


        map.MoveToRegion(
              MapSpan.FromCenterAndRadius(
              new Location(Constatnts.lat, Constatnts.lon),
          Distance.FromKilometers(1)));

        Pin p = new()
        {
            Location = new Location(Lat , Lon),
            Label = "",

        };

        map.Pins.Add(p);

        baseService.SetLoacation(Lat , Lon);
    }

    private void map_MapClicked(object sender, MapClickedEventArgs e)
    {
        var l = e.Location;

        Pin p = new()
        {
            Location = l,
            Label = "",
        };


        // Clearing first keeps exactly one pin, matching the coordinates just saved.
        map.Pins.Clear();
        map.Pins.Add(p);

        baseService.SetLoacation(l.Latitude, l.Longitude);
    }
}
