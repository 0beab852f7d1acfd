/*
 * Declares four bindable properties for the row view, so callers can set or bind its value text,
 * title, icon and title color. Each plain property only reads and writes the bindable store, so a
 * binding and a direct assignment change the same value.
 */
namespace RennoRen.Controls;

/// <summary>
/// One row of a details form: an icon, a title and the value, right to left.
/// </summary>
public partial class LableWithIconTitel : ContentView
{
    /// <summary>
    /// The string properties default to an empty string, not null, so a row with nothing set still
    /// has text to show; the title color has its own non-empty default.
    /// </summary>
    public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(LableWithIconTitel), "");
    public static readonly BindableProperty TitelProperty = BindableProperty.Create(nameof(Titel), typeof(string), typeof(LableWithIconTitel), "");
    public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(LableWithIconTitel), "");
    public static readonly BindableProperty TitelColorProperty = BindableProperty.Create(nameof(TitelColor), typeof(Color), typeof(LableWithIconTitel), Color.FromArgb("#698290"));

    public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
    public string Titel { get => (string)GetValue(TitelProperty); set => SetValue(TitelProperty, value); }
    public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
    public Color TitelColor { get => (Color)GetValue(TitelColorProperty); set => SetValue(TitelColorProperty, value); }

    public LableWithIconTitel()
    {
        InitializeComponent();
    }
}
