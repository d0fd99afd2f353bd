/*
 * Builds the app's tabbed shell by placing the injected pages into its home, score and settings
 * tabs.
 */
using BelnoVio.Contracts.Services;

namespace BelnoVio.Application;
public partial class HomePage : Shell
{
    public HomePage(MainAppPage mainAppPage, SettingsPage settingsPage, BadgePage badgePage, InfoPage infoPage, ILocalizationService  localizationService)
	{
		// Must run first, because it creates the named tab elements that the lines below assign
		// content to.
		InitializeComponent();

        TabHomeShell.Content = mainAppPage;
        TabScoreShell.Content = infoPage;
        TabSettingsShell.Content = settingsPage;
    }
}
