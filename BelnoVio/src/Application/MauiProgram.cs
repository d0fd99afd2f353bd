/*
 * Builds the MAUI application by wiring the App class, the community toolkit, one font and version
 * tracking into the builder, then registering services and pages before building. Every service is
 * a singleton, so view models that receive the same interface share one instance and its state.
 * Pages other than the two startup pages are transient, while all view models are singletons, so
 * each new page instance binds to a view model that keeps its data across visits.
 */
using CommunityToolkit.Maui;
using BelnoVio.Application.Contracts.Services;
using BelnoVio.Application.Services;
using BelnoVio.Application.ViewModels;
using BelnoVio.Contracts.Services;
using BelnoVio.DataProviderService.Services;
using BelnoVio.Domain.Contracts.Services;
using BelnoVio.Services;

namespace BelnoVio.Application
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder
                .UseMauiApp<App>()
                .UseMauiCommunityToolkit()
                .ConfigureFonts(fonts =>
                {
                    // The second argument is the alias that styles use instead of the file name.
                    fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                })
                .ConfigureEssentials(essentials =>
                {
                    // Starts version tracking at launch, and the settings view model reads its
                    // build and version through VersionTracking.Default.
                    essentials.UseVersionTracking();
                });

            builder.Services.AddSingleton<IAppStateService, AppStateService>();
            builder.Services.AddSingleton<IVibrationService, VibrationService>();
            builder.Services.AddSingleton<IAlertService, AlertService>();
            builder.Services.AddSingleton<IDataService, DataService>();
            builder.Services.AddSingleton<IFavouriteService, FavouriteService>();
            builder.Services.AddSingleton<ILocalizationService, LocalizationService>();
            builder.Services.AddSingleton<IReviewService, AndroidReviewService>();

            builder.Services.AddSingleton<HomePage>();

            builder.Services.AddSingleton<MainAppPage>();
            builder.Services.AddSingleton<MainAppPageViewModel>();

            builder.Services.AddTransient<InfoPage>();
            builder.Services.AddSingleton<InfoPageViewModel>();

            builder.Services.AddTransient<BadgePage>();
            builder.Services.AddSingleton<BadgePageViewModel>();

            builder.Services.AddTransient<BadgeUnlockedPage>();
            builder.Services.AddSingleton<BadgeUnlockedPageViewModel>();

            builder.Services.AddTransient<LevelUpPage>();
            builder.Services.AddSingleton<LevelUpPageViewModel>();

            builder.Services.AddTransient<SettingsPage>();
            builder.Services.AddSingleton<SettingsPageViewModel>();

            return builder.Build();
        }
    }
}
