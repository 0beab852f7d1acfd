/*
 * Shows a paged list of messages for the configured company, fetching the first page on
 * construction and more pages as the user scrolls near the end. Messages accumulate in an
 * observable collection, and the page binds to itself. A loading flag blocks overlapping requests
 * and stays set once an empty page arrives, so no further requests go out.
 */
using RennoRen.Helpers;
using RennoRen.Model;
using RennoRen.Services;
using System.Collections.ObjectModel;
namespace RennoRen.Views;

public partial class RecentPage : ContentPage
{
    public ObservableCollection<SomeMessage> List { get; set; } = new();
    private readonly IBaseService baseService;
    public int ItemCount { get; set; } = 10;
    public int PageInedx { get; set; } = 0;
    private bool isLoading;
    public RecentPage(IBaseService baseService)
	{
		InitializeComponent();
        this.BindingContext = this;
        this.baseService = baseService;
        // Init is not awaited, so the constructor returns before the first page arrives.
        Init();
    }
    async void Init()
    {
        Result<List<SomeMessage>>  result = await baseService.Get<List<SomeMessage>>($"/message?StartIndex={PageInedx}&MaxIndexRow={ItemCount}&CompID={Constatnts.CompanyId}");
        if (result != null && result.Succeeded)
        {
            result.Data.ForEach(List.Add);
            OnPropertyChanged(nameof(List));
        }
    }
    async Task LoadMoreItemsAsync()
    {
        // StartIndex is sent as the counter itself, not counter times ItemCount, so the second
        // request sends StartIndex=1 with MaxIndexRow=10.
        PageInedx++;
        var result = await baseService.Get<List<SomeMessage>>($"/message?StartIndex={PageInedx}&MaxIndexRow={ItemCount}&CompID={Constatnts.CompanyId}");
        if (result != null && result.Succeeded)
        {
            if (result.Data.Count > 0)
            {
                result.Data.ForEach(List.Add);
                OnPropertyChanged(nameof(List));
                isLoading = false;
            }
            else
            {
                // An empty page leaves the flag set, so later scrolls never request again.
                isLoading = true;

            }
        }
        else
        {
            // A failed request gives its page back, so the next scroll asks for it again.
            PageInedx--;
            isLoading = false;
        }
    }

    private void back_Tapped(object sender, TappedEventArgs e)
    {
        Navigation.PopAsync();

    }

    private async void OnCollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        if (isLoading)
            return;

        // With 10 items loaded, loading starts once item index 8 or later is visible.
        if (e.LastVisibleItemIndex >= List.Count - 2)
        {
            isLoading = true;
            await LoadMoreItemsAsync();
        }
    }


}
