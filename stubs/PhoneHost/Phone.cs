// Stand-in for the phone: it starts the app as a phone's platform layer would, keeps its pages
// current, draws them as text and passes on a person's typed commands. It draws no real screen.
using System.Globalization;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Maps;
using Map = Microsoft.Maui.Controls.Maps.Map;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using RennoRen;
using RennoRen.Helpers;

namespace PhoneHost;

public class Phone
{
    static readonly UiThread ui = new();
    static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance);

    static Phone()
    {
        DispatcherProvider.SetCurrent(ui);
        DependencyService.Register<IFontNamedSizeService, FontSizes>();
        PermissionDialogs.Allow();
    }

    readonly TextWriter output;
    readonly Camera camera = new();
    readonly Screen screen = new();
    Window window;
    ActionSheetArguments openSheet;

    /// <summary>
    /// A phone whose app talks to the citizen API at baseAddress and keeps its data in dataFolder.
    /// </summary>
    public Phone(string baseAddress, string dataFolder, TextWriter output)
    {
        this.output = output;
        Constatnts.ApiBaseAddress = baseAddress;
        Directory.CreateDirectory(dataFolder);
        typeof(FileSystem).GetMethod("SetCurrent", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [new AppFiles(dataFolder)]);
        typeof(MediaPicker).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [camera]);
    }

    public Page CurrentPage => window?.Page is Shell shell ? shell.CurrentPage : window?.Page;

    /// <summary>
    /// Starts the app: MauiProgram, the window, the shell and its first page.
    /// </summary>
    public void Start()
    {
        // An exception from the app's work is printed and the run goes on, where on a phone an
        // unhandled exception ends the app.
        ui.Error = e => output.WriteLine($"app error: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}");
        Run(() =>
        {
            MauiApp app = MauiProgram.CreateMauiApp();
            var context = new MauiContext(new Services(app.Services, Alert, ActionSheet));
            window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(new ActivationState(context));
            var handler = new ElementStandIn();
            handler.SetMauiContext(context);
            window.Handler = handler;
            if (window.Page is Shell shell)
            {
                Attach(shell);
                ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            }
            ((IWindow)window).Created();
            ((IWindow)window).Activated();
        });
    }

    void Attach(VisualElement element)
    {
        if (element == null || element.Handler != null) return;
        var handler = new ViewStandIn();
        handler.SetMauiContext(window.Handler.MauiContext);
        element.Handler = handler;
    }

    /// <summary>
    /// Runs an action on the app's thread, then the app's work until it is idle, giving the page
    /// that became current a handler on the way.
    /// </summary>
    void Run(Action action)
    {
        ui.Dispatch(action);
        Page page;
        do
        {
            page = CurrentPage;
            ui.RunUntilIdle(() => openSheet != null);
            Attach(CurrentPage);
        }
        while (page != CurrentPage);
    }

    /// <summary>
    /// A phone's alert waits for a tap, but this one prints the alert and answers at once as if
    /// cancel were chosen, so any accept-or-cancel question reads as declined.
    /// </summary>
    Task<bool> Alert(Page page, AlertArguments alert)
    {
        output.WriteLine($"alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
        return Task.FromResult(false);
    }

    Task<string> ActionSheet(Page page, ActionSheetArguments sheet)
    {
        output.WriteLine($"sheet: {sheet.Title}: {string.Join(" | ", sheet.Buttons)} (answer one)");
        openSheet = sheet;
        return sheet.Result.Task;
    }

    /// <summary>
    /// Carries out one typed command; false for quit.
    /// </summary>
    public bool Command(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = line.Trim()[words[0].Length..].Trim();
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                output.Write(Show());
                break;
            case "photo":
                camera.NextFile = Path.GetFullPath(rest);
                break;
            case "answer" when openSheet != null:
                var sheet = openSheet;
                openSheet = null;
                Run(() => sheet.SetResult(rest));
                break;
            case "back":
                Run(() => ((IWindow)window).BackButtonClicked());
                break;
            case "map" when words.Length == 3:
                screen.Draw(CurrentPage);
                Map map = screen.Map;
                var location = new Location(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
                if (map == null)
                    output.WriteLine("no map on this page");
                else
                    Run(() => map.SendMapClicked(location));
                break;
            case "tap" or "type" or "choose" or "scroll" when words.Length > 1 && int.TryParse(words[1], out int n):
                screen.Draw(CurrentPage);
                if (n < 1 || n > screen.Targets.Count)
                {
                    output.WriteLine($"no element {n}");
                    break;
                }
                string text = words.Length > 2 ? words[2] : "";
                Run(() => Act(words[0], screen.Targets[n - 1], text));
                break;
            default:
                output.WriteLine("commands: show, tap N, type N TEXT, choose N ITEM, photo FILE, answer TEXT, map LAT LON, scroll N, back, quit");
                break;
        }
        return true;
    }

    void Act(string command, View target, string text)
    {
        switch (command, target)
        {
            case ("tap", _) when target.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap:
                sendTapped.Invoke(tap, [target, null]);
                break;
            case ("type", InputView input):
                input.Text = text;
                break;
            case ("choose", Picker picker) when picker.Items.Contains(text):
                picker.SelectedIndex = picker.Items.IndexOf(text);
                break;
            case ("scroll", CollectionView list):
                int last = list.ItemsSource.Cast<object>().Count() - 1;
                // Reports one scroll straight to the last item; the deltas, offsets and first
                // visible index that a real CollectionView's scroll reports all stay zero here.
                list.SendScrolled(new ItemsViewScrolledEventArgs { LastVisibleItemIndex = last, CenterItemIndex = last });
                break;
            default:
                output.WriteLine($"can't {command} that");
                break;
        }
    }

    /// <summary>
    /// The current page as text, each tappable element and input with its number.
    /// </summary>
    public string Show() => screen.Draw(CurrentPage);
}
