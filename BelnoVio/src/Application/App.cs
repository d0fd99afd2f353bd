using BelnoVio.Contracts.Services;

namespace BelnoVio.Application;

/// <summary>
/// Opens the shell in the app's window and tells the app state when the app is active.
/// </summary>
public class App : Microsoft.Maui.Controls.Application
{
    private readonly HomePage _homePage;
    private readonly IAppStateService _appStateService;

    public App(HomePage homePage, IAppStateService appStateService)
    {
        _homePage = homePage;
        _appStateService = appStateService;
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        // The stored score must be back before the pages load and read it; loaded off the main
        // thread, so that waiting for it here can't block its own continuations.
        Task.Run(_appStateService.LoadAsync).Wait();
        return new Window(_homePage);
    }

    protected override async void OnStart() => await _appStateService.SetAppActive();

    protected override async void OnResume() => await _appStateService.SetAppActive();

    protected override async void OnSleep() => await _appStateService.SetAppOnSleep();
}
