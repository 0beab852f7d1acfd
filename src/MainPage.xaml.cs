using System.Collections.Generic;
using RennoRen.Data;
using RennoRen.Model;
using RennoRen.Services;
using RennoRen.Views;

namespace RennoRen;

public partial class MainPage : ContentPage
{
	public double BoxHeight { get; set; }=300;
	public double BoxWidth { get; set; }=300;

	private readonly IBaseService baseService;
	private bool _hasInitialized = false;
	public MainPage()
	{
		InitializeComponent();
		BindingContext = this;
		UpdateBoxHeight();
        SizeChanged += (s, e) => UpdateBoxHeight();
        this.baseService = new BaseService();
	}

    private void UpdateBoxHeight()
    {
        var displayInfo = DeviceDisplay.MainDisplayInfo;
        // Half the screen width in device-independent units, so two tiles fit side by side per
        // row. E.g. 1080 px at density 2.75 gives about 196.
        double halfScreenWidth = displayInfo.Width / displayInfo.Density/2;

        // Tiles keep a 2:3 height-to-width ratio; the 300 defaults only hold until this first
        // runs.
        BoxHeight = halfScreenWidth * 0.66; // Adjust as needed
        BoxWidth = halfScreenWidth; // Adjust as needed
        OnPropertyChanged(nameof(BoxHeight));
        OnPropertyChanged(nameof(BoxWidth));
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();

		// OnAppearing fires again when returning from pushed pages, so the upload runs only once
		// per page instance.
		if (_hasInitialized)
			return; 
        _hasInitialized = true;
        // Call the service when the screen is opened
        SendWaitingMessage();
    }

	private async void SendWaitingMessage()
	{
		var db = new CitizenDataBase();
		// Attachments whose upload failed after the server took their request are sent again.
		foreach (Attchment a in await db.GetWatingAttachments())
		{
			Message sent = await db.GetItemAsync(a.Mid);
			if (sent != null && sent.TrackingId != 0)
				await SendAttachment(baseService, db, a, sent);
		}
		List<Message> messagelist = await db.GetWatingItemsAsync();
		if(messagelist!=null && messagelist.Count > 0)
		{
			foreach (Message m in messagelist)
			{
				await SendMessage(baseService, db, m);
			}
		}
	}

	/// <summary>
	/// Posts one stored request, then its attachments; false when the server did not take the
	/// request, which then stays in the queue.
	/// </summary>
	internal static async Task<bool> SendMessage(IBaseService baseService, CitizenDataBase db, Message m)
	{
		Result<MessageResult> result = await baseService.Post<MessageResult>(m, "/message");
		if (result.Succeeded)
		{
			m.MessageId = result.Data.MessageId;
			m.TrackingId = result.Data.TrackingId;
			await db.UpdateItemAsync(m);
			List<Attchment> att = await db.GetAttachment(m.Id);
			if (att != null && att.Count > 0)
			{
				foreach (Attchment a in att)
				{
					// Attachments are sent only after their message succeeds, since they
					// need the server-assigned IDs; a failed message leaves its
					// attachments queued.
					await SendAttachment(baseService, db, a, m);
				}
			}
		}
		return result.Succeeded;
	}

	/// <summary>
	/// Posts one attachment with its request's server IDs; a sent one keeps the tracking code in
	/// its row, a failed one keeps 0 and is sent again at the next start.
	/// </summary>
	private static async Task SendAttachment(IBaseService baseService, CitizenDataBase db, Attchment a, Message m)
	{
		a.TrackingId = m.TrackingId;
		a.MessageId = m.MessageId;
		Result<int> awr = await baseService.Post<int>(a, "/Attachments");
		if (awr.Succeeded)
			await db.UpdateAttachment(a);
	}
    private async void recent_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new RecentPage(baseService));
    }

    private async void add_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new NewMessageStep1(baseService),true);
    }

    private async void tracking_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new TrackingPage(baseService,0));

    }

    private async void myrequest_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new MyMessagePage(baseService),true);
    }

    private async void about_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new AboutPage(), true);
    }

    private async void profile_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new ProfilePage(baseService), true);
    }
}
