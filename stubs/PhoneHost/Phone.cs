// The phone for the app on this machine, which has none: it does what a phone's platform does for
// a MAUI app (installs the devices, starts the app, creates its window and runs the window's
// lifecycle) and stands in for the screen and touch, by commands and printed pages.
using System.Globalization;
using System.Reflection;
using System.Text;
using BelnoVio.Application;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace PhoneHost;

public class Phone : IPlatformApplication
{
    public const string Usage = "commands: shake N | wait S | tab TITLE | tap NAME | pick NAME ITEM | sleep | resume";

    readonly HostDispatcher _dispatcher = new HostDispatcher();
    readonly HostAccelerometer _accelerometer = new HostAccelerometer();

    public IServiceProvider Services { get; private set; } = null!;
    public IApplication Application { get; private set; } = null!;
    public Window Window { get; private set; } = null!;

    /// <summary>
    /// The page on screen: the shell's current page.
    /// </summary>
    public Page Shown => Window.Page is Shell shell ? shell.CurrentPage : Window.Page!;

    /// <summary>
    /// Installs the devices; what the phone keeps for the app lives in dataFolder.
    /// </summary>
    public Phone(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        DispatcherProvider.SetCurrent(_dispatcher);
        Install(typeof(Accelerometer), _accelerometer);
        Install(typeof(FileSystem), new HostFileSystem(dataFolder));
        Install(typeof(SecureStorage), new FileStore(Path.Combine(dataFolder, "securestorage.json")));
        Install(typeof(Preferences), new FileStore(Path.Combine(dataFolder, "preferences.json")));
        Install(typeof(AppInfo), new HostAppInfo(typeof(MauiProgram).Assembly));
        Install(typeof(Browser), new HostBrowser());
        Install(typeof(Vibration), new HostVibration());
        DependencyService.Register<IFontNamedSizeService, HostFontNamedSizeService>();
    }

    // MAUI's setters of its device features are internal: setting them is the platform's part.
    static void Install(Type feature, object device) =>
        feature.GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Single(m => m.Name is "SetDefault" or "SetCurrent").Invoke(null, [device]);

    /// <summary>
    /// Starts the app and opens its window, as the phone does when the app's icon is tapped.
    /// </summary>
    public void Start()
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        Services = mauiApp.Services;
        Application = Services.GetRequiredService<IApplication>();
        IPlatformApplication.Current = this;
        var mauiContext = new MauiContext(new HostServices(Services));
        ((Element)Application).Handler = new HostHandler(mauiContext);
        // Adding the window to the app sends the shown page Appearing.
        Window = (Window)Application.CreateWindow(new ActivationState(mauiContext));
        Window.Handler = new HostHandler(mauiContext);
        IWindow window = Window;
        window.Created();
        window.Activated();
        window.Resumed();
        Settle();
    }

    /// <summary>
    /// Carries out one command line; false, with the usage printed, for one it doesn't know.
    /// </summary>
    public bool Execute(string line)
    {
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var rest = words.Length > 1 ? words[1] : "";
        var done = words.FirstOrDefault() switch
        {
            "shake" => int.TryParse(rest, out var shakes) && Shake(shakes),
            "wait" => double.TryParse(rest, CultureInfo.InvariantCulture, out var seconds) && Wait(seconds),
            "tab" => Tab(rest),
            "tap" => Tap(rest),
            "pick" => rest.Split(' ', 2) is [var name, var item] && Pick(name, item),
            "sleep" => Sleep(),
            "resume" => Resume(),
            _ => false,
        };
        if (!done)
            Console.WriteLine(Usage);
        Settle();
        return done;
    }

    bool Shake(int shakes)
    {
        for (var i = 0; i < shakes; i++)
            _accelerometer.Shake();
        return true;
    }

    bool Wait(double seconds)
    {
        _dispatcher.Run(TimeSpan.FromSeconds(seconds));
        return true;
    }

    bool Tab(string title)
    {
        var shell = (Shell)Window.Page!;
        var section = shell.CurrentItem.Items.FirstOrDefault(s => s.CurrentItem.Title == title);
        if (section is null)
            return false;
        // The shell sends the old page Disappearing and the new one Appearing.
        shell.CurrentItem.CurrentItem = section;
        return true;
    }

    bool Tap(string name)
    {
        switch (Shown.FindByName(name))
        {
            case Button button:
                button.SendClicked();
                return true;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } tap:
                tap.Command?.Execute(tap.CommandParameter);
                return true;
            default:
                return false;
        }
    }

    bool Pick(string name, string item)
    {
        if (Shown.FindByName(name) is not Picker picker || !picker.Items.Contains(item))
            return false;
        picker.SelectedIndex = picker.Items.IndexOf(item);
        return true;
    }

    public bool Sleep()
    {
        IWindow window = Window;
        window.Deactivated();
        window.Stopped();
        return true;
    }

    bool Resume()
    {
        IWindow window = Window;
        window.Resumed();
        window.Activated();
        return true;
    }

    /// <summary>
    /// Lets the work that a command set going reach the screen.
    /// </summary>
    void Settle() => _dispatcher.Run(TimeSpan.FromMilliseconds(200));

    /// <summary>
    /// The page on screen: its title and tabs, then each visible element in tree order.
    /// </summary>
    public string Screen()
    {
        var screen = new StringBuilder($"== {Shown.Title} ==\n");
        if (Window.Page is Shell shell)
            screen.AppendLine("tabs: " + string.Join(" | ", shell.CurrentItem.Items.Select(s => s == shell.CurrentItem.CurrentItem ? $"[{s.CurrentItem.Title}]" : s.CurrentItem.Title)));
        Print(Shown, 1, screen);
        return screen.ToString();
    }

    static void Print(Element element, double opacity, StringBuilder screen)
    {
        if (element is VisualElement visual)
        {
            if (!visual.IsVisible || visual.Opacity <= 0)
                return;
            opacity *= visual.Opacity;
        }
        var shown = element switch
        {
            Label label => $"label: {label.Text}",
            Image image => $"image: {(image.Source as FileImageSource)?.File}",
            Button button => $"button: {button.Text}",
            Picker picker => "picker: " + string.Join(" ", picker.Items.Select((item, i) => i == picker.SelectedIndex ? $"[{item}]" : item)),
            _ => null,
        };
        if (shown is not null)
            screen.AppendLine(opacity < 1 ? $"{shown} (faint)" : shown);
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren())
            Print((Element)child, opacity, screen);
    }
}
