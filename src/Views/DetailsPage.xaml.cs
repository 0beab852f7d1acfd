/*
 * Shows one stored message by id: the constructor binds the page to itself and starts an unawaited
 * load that reads the message and its attachments from a local CitizenDataBase, fills the entry
 * labels and appends attachments to Photos. Taps either pop the page or open TrackingPage with
 * TrackingId, which stays 0 until the load finishes or when the message has none.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RennoRen.Data;
using RennoRen.Model;
using RennoRen.Services;

namespace RennoRen.Views;

public partial class DetailsPage : ContentPage
{

    private readonly IBaseService baseService;

    public long TrackingId { get; set; }
    public string Note { get; set; }
    public string Address { get; set; }
    public string CitName { get; set; }
    public string Mobile { get; set; }
    public string Tel { get; set; }
    public string Point { get; set; }
    public string Gender { get; set; }
    public ObservableCollection<Attchment> Photos { get; set; } = [];

    private readonly long id;
    public DetailsPage(IBaseService baseService, long id)
    {
        InitializeComponent();
        // With the page as its own binding context, the view sees items as Init adds them to the
        // ObservableCollection Photos.
        BindingContext = this;
        this.baseService = baseService;
        this.id = id;
        Init();


    }

    private async void Init()
    {
        if (id <= 0) return;
        CitizenDataBase dataBase = new();
        Message message = await dataBase.GetItemAsync(id);
        if (message == null) return;
        TrackingId = message.TrackingId;
        enySubject.Label = message.Note;
        enyAddress.Label = message.Address;
        enyCitName.Label = message.CitName;
        enyMobile.Label = message.Mobile;
        enyTel.Label = message.Tel;
        // A positive TrackingId shows as its number; zero or less shows a fixed placeholder text
        // instead.
        enyTracking.Label = message.TrackingId > 0 ? message.TrackingId.ToString() : "ارسال نشده";
        List<Attchment> attch = await dataBase.GetAttachment(message.Id);
        attch?.ForEach(Photos.Add);
    }



    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    private void tracking_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PushAsync(new TrackingPage(baseService, TrackingId));
    }
}
