// Stand-ins for what MAUI reaches through a phone's platform and this machine doesn't have: the
// main thread's dispatcher, the accelerometer, the app's files and package, secure storage and
// preferences (JSON files in the data folder), app info, the browser and the vibrator (a line on
// the console each), the screen's named font sizes, and the platform side of the app's window.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace PhoneHost;

/// <summary>
/// The main thread's dispatcher: other threads queue their work, which runs while the phone waits.
/// </summary>
class HostDispatcher : IDispatcher, IDispatcherProvider
{
    readonly Thread _thread = Thread.CurrentThread;
    readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => _queue.Add(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public IDispatcher GetForCurrentThread() => this;

    /// <summary>
    /// Runs the queued work as it comes for the given time.
    /// </summary>
    public void Run(TimeSpan time)
    {
        var end = DateTime.Now + time;
        for (var left = time; left > TimeSpan.Zero; left = end - DateTime.Now)
        {
            if (_queue.TryTake(out var action, left))
                action();
        }
    }
}

class HostAccelerometer : IAccelerometer
{
    public bool IsSupported => true;
    public bool IsMonitoring { get; private set; }
    public event EventHandler<AccelerometerChangedEventArgs>? ReadingChanged { add { } remove { } }
    public event EventHandler? ShakeDetected;

    public void Start(SensorSpeed sensorSpeed) => IsMonitoring = true;

    public void Stop() => IsMonitoring = false;

    public void Shake()
    {
        if (IsMonitoring)
            ShakeDetected?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// The app's files in the data folder; its package is the folder the host runs from.
/// </summary>
class HostFileSystem(string dataFolder) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;
    public string AppDataDirectory => dataFolder;

    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

/// <summary>
/// Keys and values kept in a JSON file, written whole on each change, so a second start sees them.
/// </summary>
class FileStore : ISecureStorage, IPreferences
{
    readonly string _path;
    readonly Dictionary<string, string> _values;

    public FileStore(string path)
    {
        _path = path;
        _values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))! : new Dictionary<string, string>();
    }

    string? Read(string key)
    {
        lock (_values)
            return _values.GetValueOrDefault(key);
    }

    void Write(Action<Dictionary<string, string>> change)
    {
        lock (_values)
        {
            change(_values);
            // Written beside and moved over, so a phone switched off mid-write keeps the last file.
            File.WriteAllText(_path + ".new", JsonSerializer.Serialize(_values));
            File.Move(_path + ".new", _path, true);
        }
    }

    public Task<string?> GetAsync(string key) => Task.FromResult(Read(key));

    public Task SetAsync(string key, string value)
    {
        Write(values => values[key] = value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var found = Read(key) is not null;
        Write(values => values.Remove(key));
        return found;
    }

    public void RemoveAll() => Write(values => values.Clear());

    static string Key(string key, string? sharedName) => $"{sharedName}/{key}";

    public bool ContainsKey(string key, string? sharedName = null) => Read(Key(key, sharedName)) is not null;

    public void Remove(string key, string? sharedName = null) => Remove(Key(key, sharedName));

    public void Clear(string? sharedName = null) => Write(values => values.Keys.Where(k => k.StartsWith(Key("", sharedName))).ToList().ForEach(k => values.Remove(k)));

    public void Set<T>(string key, T value, string? sharedName = null) => Write(values => values[Key(key, sharedName)] = Convert.ToString(value, CultureInfo.InvariantCulture)!);

    public T Get<T>(string key, T defaultValue, string? sharedName = null) =>
        Read(Key(key, sharedName)) is string value ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
}

/// <summary>
/// The app's name, version and build, as its assembly gives them.
/// </summary>
class HostAppInfo(Assembly app) : IAppInfo
{
    public string PackageName => app.GetName().Name!;
    public string Name => PackageName;
    public Version Version => app.GetName().Version!;
    public string VersionString => Version.ToString(2);
    public string BuildString => Version.Build.ToString(CultureInfo.InvariantCulture);
    public AppTheme RequestedTheme => AppTheme.Unspecified;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;

    public void ShowSettingsUI() { }
}

class HostBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Console.WriteLine($"browser: {uri}");
        return Task.FromResult(true);
    }
}

class HostVibration : IVibration
{
    public bool IsSupported => true;

    public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));

    public void Vibrate(TimeSpan duration) => Console.WriteLine($"vibrate: {duration.TotalMilliseconds} ms");

    public void Cancel() => Console.WriteLine("vibrate: cancel");
}

/// <summary>
/// The screen's font sizes for the named ones (FontSize="Medium"), in device-independent units.
/// </summary>
class HostFontNamedSizeService : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small or NamedSize.Caption => 12,
        NamedSize.Medium => 18,
        NamedSize.Large or NamedSize.Title => 24,
        _ => 14,
    };
}

/// <summary>
/// The app's services as the platform's window gives them, with the animation manager that a
/// platform adds, on a ticker of its own.
/// </summary>
class HostServices(IServiceProvider services) : IServiceProvider
{
    readonly IAnimationManager _animationManager = new AnimationManager(new Ticker());

    public object? GetService(Type serviceType) => serviceType == typeof(IAnimationManager) ? _animationManager : services.GetService(serviceType);
}

/// <summary>
/// The platform side of the app and its window: only the MauiContext, which animations and
/// services are found through.
/// </summary>
class HostHandler(IMauiContext mauiContext) : IElementHandler
{
    public IMauiContext? MauiContext => mauiContext;
    public object? PlatformView => null;
    public IElement? VirtualView { get; private set; }

    public void SetMauiContext(IMauiContext mauiContext) { }

    public void SetVirtualView(IElement view) => VirtualView = view;

    public void UpdateValue(string property) { }

    public void Invoke(string command, object? args) { }

    public void DisconnectHandler() => VirtualView = null;
}
