// Part of the phone stand-in: draws a page as text, top to bottom, and numbers what can be tapped
// or filled in. What is not visible is left out.
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Maui.Controls.Maps;
using Map = Microsoft.Maui.Controls.Maps.Map;

namespace PhoneHost;

class Screen
{
    readonly StringBuilder text = new();
    readonly ConditionalWeakTable<object, View> itemViews = new();

    /// <summary>
    /// The numbered elements of the last drawing: element N is Targets[N - 1].
    /// </summary>
    public List<View> Targets { get; } = new();
    public Map Map { get; private set; }

    public string Draw(Page page)
    {
        text.Clear();
        Targets.Clear();
        Map = null;
        text.AppendLine($"== {page?.GetType().Name} ==");
        if (page is ContentPage content)
            Walk(content.Content, 0, true);
        return text.ToString();
    }

    void Line(int depth, string line) => text.Append(' ', depth * 2).AppendLine(line);

    string Number(View view)
    {
        Targets.Add(view);
        return $"[{Targets.Count}] ";
    }

    void Walk(Element element, int depth, bool content)
    {
        if (element is not View view || !view.IsVisible) return;
        bool tappable = view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        switch (view)
        {
            case Entry or Editor:
                var input = (InputView)view;
                Line(depth, $"{Number(view)}{view.GetType().Name.ToLowerInvariant()} {view.StyleId}: \"{input.Text}\" ({input.Placeholder})");
                return;
            case Picker picker:
                Line(depth, $"{Number(view)}picker {view.StyleId}: \"{(picker.SelectedIndex < 0 ? "" : picker.Items[picker.SelectedIndex])}\" ({picker.Title})");
                foreach (string item in picker.Items)
                    Line(depth + 1, $"- {item}");
                return;
            case Map map:
                Map = map;
                Line(depth, "map (map LAT LON taps it)");
                foreach (Pin pin in map.Pins)
                    Line(depth + 1, FormattableString.Invariant($"pin {pin.Location.Latitude},{pin.Location.Longitude}"));
                return;
            case CollectionView list:
                var items = list.ItemsSource?.Cast<object>().ToList() ?? [];
                Line(depth, $"{Number(view)}list: {items.Count} items");
                foreach (object item in items)
                    Walk(ItemView(list, item), depth + 1, true);
                return;
        }
        if (tappable)
        {
            Line(depth, $"{Number(view)}tap: {string.Join(" | ", Texts(view))}");
            content = false;
        }
        else if (content && Own(view) is string own && own != "")
            Line(depth, own);
        foreach (Element child in Children(view))
            Walk(child, tappable ? depth + 1 : depth, content);
    }

    /// <summary>
    /// What a Label or an Image shows; icon glyphs, which need the app's icon font, as their codes.
    /// </summary>
    static string Own(View view) => view switch
    {
        Label label => string.Concat((label.Text ?? label.FormattedText?.ToString() ?? "").Select(c => c is >= '\uE000' and <= '\uF8FF' ? $"<icon {(int)c:X4}>" : c.ToString())),
        Image image => $"image {(image.Source as FileImageSource)?.File}",
        _ => null,
    };

    static IEnumerable<string> Texts(View view) =>
        new[] { Own(view) }.Concat(Children(view).OfType<View>().Where(v => v.IsVisible).SelectMany(Texts)).Where(t => !string.IsNullOrEmpty(t));

    static IEnumerable<Element> Children(View view) => view switch
    {
        Layout layout => layout.Children.OfType<Element>().OrderBy(Grid.GetRow),
        ContentView contentView => [contentView.Content],
        Border border => [border.Content as Element],
        ScrollView scroll => [scroll.Content],
        _ => [],
    };

    /// <summary>
    /// A list item drawn from the list's ItemTemplate with the item as its BindingContext; the same
    /// view each time, so a tap reaches the item that was shown.
    /// </summary>
    View ItemView(CollectionView list, object item) => itemViews.GetValue(item, _ =>
    {
        var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
        var view = (View)template.CreateContent();
        view.BindingContext = item;
        return view;
    });
}
