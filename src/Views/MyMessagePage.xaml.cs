/*
 * Lists the messages stored on the phone and lets the person open one's details or delete it from
 * both the local database and the shown list.
 */
using System.Collections.ObjectModel;
using RennoRen.Data;
using RennoRen.Model;
using RennoRen.Services;

namespace RennoRen.Views;

public partial class MyMessagePage : ContentPage
{
    public ObservableCollection<Message> List { get; set; } = new();
    private readonly IBaseService baseService;

    public MyMessagePage(IBaseService baseService)
    {
        InitializeComponent();
        // The page is its own binding context, so the XAML can bind to List.
        BindingContext = this;
        this.baseService = baseService;
        // Init is async void, so the constructor returns before loading ends; rows appear as the
        // load completes, and a null result leaves the list empty.
        Init();
    }

    private async void Init()
    {
        List<Message> messages = await new CitizenDataBase().GetItemsAsync();
        messages?.ForEach(List.Add);
    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();
    }

    private async void message_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new DetailsPage(baseService, Convert.ToInt64(e.Parameter)));
    }

    private async void delete_Tapped(object sender, TappedEventArgs e)
    {
        // The tapped row's Id arrives as the CommandParameter bound in the template.
        var message = List.FirstOrDefault(m => m.Id == Convert.ToInt64(e.Parameter));
        if (message == null) return;
        // The database delete runs first, so if it throws the row stays in the list.
        await new CitizenDataBase().DeleteItemAsync(message);
        List.Remove(message);
    }
}
