/*
 * Lets the user attach photos from the camera or the gallery and keeps a bound list in step with
 * the attachment store in baseService. The constructor copies the service's existing attachments
 * into list. Each new photo becomes a CalretroAttchmentDB that is added to both list and the
 * service. Deleting removes an entry from both by Id. Photo bytes are either read as they are or
 * re-encoded as JPEG scaled to fit within 1500x1500.
 */
using RennoRen.Model;
using RennoRen.Services;
using SkiaSharp;
using System.Collections.ObjectModel;
using System.Linq;

namespace RennoRen.Views;

public partial class PhotoPage : ContentPage
{
	private readonly IBaseService baseService;
	public ObservableCollection<CalretroAttchmentDB> list { get; set; }
	public string Test { get; set; }
	public PhotoPage(IBaseService baseService)
	{
		InitializeComponent();
		this.BindingContext = this;
		list = new ObservableCollection<CalretroAttchmentDB>();
		this.baseService = baseService;
		Init();
		// BindingContext was set before list was assigned, so this notification makes bindings
		// pick up the new collection.
		OnPropertyChanged("list");
	}

    private void Init()
    {
        list.Clear();
		// When the service has no attachment list yet, the page starts empty.
		if (baseService.Attach != null)
			baseService.Attach.ForEach(list.Add);
    }
	private void back_Tapped(object sender, TappedEventArgs e)
	{
		this.Navigation.PopAsync();
	}

	private async void camera_Clicked(object sender, TappedEventArgs e)
	{
		// Adding stops once the list holds exactly ten entries.
		if (list.Count == 10)
		{ 
			await DisplayAlert("اخطار", "حداکثر فایل قابل ارسال 10 عدد می باشد", "تایید");
			return;
		}
		if (MediaPicker.Default.IsCaptureSupported)
		{
			FileResult myPhoto = await MediaPicker.Default.CapturePhotoAsync();
			if (myPhoto == null)
				return;
			byte[] d;
			// Only the second option reads the raw file bytes; the first option, or dismissing the
			// sheet, goes to the resize path.
			if (await DisplayActionSheet("نحوه ارسال عکس", null, null, "ارسال سریع", "ارسال بدون فشرده سازی") == "ارسال بدون فشرده سازی")
			{
				using (Stream stream = await myPhoto.OpenReadAsync())
				{
					d =  RennoRen.Helpers.Helper.ToByteArray(stream);
				}
			}
			else
			{
				d = await ResizeImageWithAspectRatio(myPhoto, 1500, 1500);
			}
			if (myPhoto != null)
			{

				// Id comes from the current tick count and is the key that delete_Tapped later
				// matches on.
				CalretroAttchmentDB file = new CalretroAttchmentDB()
				{

					Id = DateTime.Now.Ticks,
					MessageId = 0,
					Compid = 0,
					ContentType = myPhoto.ContentType,
					Descr = "",
					GroupId = 0,
					IP = "",
					Name = myPhoto.FileName,
					SubmitDate = DateTime.Now,
					Username = "",
					TrackingId = 0,
					Data = d,
					FullPath = myPhoto.FullPath,
				};
				list.Add(file);
				baseService.AddAttach(file);
                OnPropertyChanged("list");

            }
		}
	}

	/// <summary>
	/// Decodes the photo and picks one scale factor, the smaller of the two max/actual ratios, so
	/// the aspect ratio is kept. For example, 3000x2000 gives ratios 0.5 and 0.75, so it uses 0.5
	/// and the result is 1500x1000.
	/// </summary>
	private async Task<byte[]> ResizeImageWithAspectRatio(FileResult photo, int maxWidth, int maxHeight)
	{
		using (Stream stream = await photo.OpenReadAsync())
		using (SKBitmap original = SKBitmap.Decode(stream))
		{
			int width = original.Width;
			int height = original.Height;
			// An image that already fits is not scaled, but it is still re-encoded as JPEG at
			// quality 80.
			if (width <= maxWidth && height <= maxHeight)
			{
				using (SKImage image = SKImage.FromBitmap(original))
				using (SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, 80))
				{
					return encoded.ToArray();
				}
			}
			float widthRatio = (float)maxWidth / width;
			float heightRatio = (float)maxHeight / height;
			float ratio = Math.Min(widthRatio, heightRatio);
			// The cast truncates, so a side can come out one pixel short of the exact product.
			int newWidth = (int)(width * ratio);
			int newHeight = (int)(height * ratio);
			using (SKBitmap resized = new SKBitmap(newWidth, newHeight, false))
			using (SKCanvas canvas = new SKCanvas(resized))
			{
				// Drawing the whole source into the destination rectangle is what performs the
				// scaling.
				canvas.DrawBitmap(original, new SKRect(0, 0, newWidth, newHeight));
				using (SKImage image = SKImage.FromBitmap(resized))
				using (SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, 80))
				{
					return encoded.ToArray();
				}
			}
		}
	}

	/// <summary>
	/// Works the same way as camera_Clicked, but it picks an existing photo and has no
	/// capture-support check.
	/// </summary>
	private async void gallery_Clicked(object sender, TappedEventArgs e)
	{
        if (list.Count == 10)
        {
            await DisplayAlert("اخطار", "حداکثر فایل قابل ارسال 10 عدد می باشد", "تایید");
            return;
        }
        FileResult myPhoto = await MediaPicker.Default.PickPhotoAsync();
        if (myPhoto == null)
            return;
        byte[] d;
        if (await DisplayActionSheet("نحوه ارسال عکس", null, null, "ارسال سریع", "ارسال بدون فشرده سازی") == "ارسال بدون فشرده سازی")
        {
            using (Stream stream = await myPhoto.OpenReadAsync())
            {
                d = RennoRen.Helpers.Helper.ToByteArray(stream);
            }
        }
        else
        {
            d = await ResizeImageWithAspectRatio(myPhoto, 1500, 1500);
        }
        if (myPhoto != null)
		{

            CalretroAttchmentDB file = new CalretroAttchmentDB()
            {

                Id = DateTime.Now.Ticks,
                MessageId = 0,
                Compid = 0,
                ContentType = myPhoto.ContentType,
                Descr = "",
                GroupId = 0,
                IP = "",
                Name = myPhoto.FileName,
                SubmitDate = DateTime.Now,
                Username = "",
                TrackingId = 0,
                Data = d,
				FullPath= myPhoto.FullPath,
            };
            list.Add(file);
            baseService.AddAttach(file);
            OnPropertyChanged("list");

        }
    }

	private void delete_Tapped(object sender, TappedEventArgs e)
	{
		// The tapped item's parameter holds its Id; only the first matching entry is removed.
		var Id=Convert.ToInt64(e.Parameter);
		var f = list.FirstOrDefault(t => t.Id == Id);
		if (f != null)
		{
			list.Remove(f);
            baseService.Delete(Id);
        }
	}
}
