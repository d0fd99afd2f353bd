/*
 * Runs the app's jobs end to end and checks what the phone host prints. Most tests feed command
 * lines to a host process and split its output with Host.Screens: index 0 is the start page and
 * index i is the page after the i-th command, and the device lines a command prints (audio, toast,
 * vibrate, browser) land at the end of the page before it. Runs that share a data folder find what
 * earlier runs stored. Other tests build the app's services or phone in this process. All tests
 * run one at a time, since those replace process-wide state such as console output and MAUI's
 * device defaults.
 */
using System.Text.RegularExpressions;
using BelnoVio.Application;
using BelnoVio.Application.Contracts.Services;
using BelnoVio.Application.ViewModels;
using BelnoVio.Contracts.Services;
using BelnoVio.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the app, each run from the phone host as a user would, or through the app's
/// services where no page reaches them.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartOpensTheTabsAndThePlayPage()
    {
        // With no commands the output is the start page alone, and a fresh folder holds no stored
        // score, hence 0.
        var screen = Host.Run(Host.NewDataFolder());

        Assert.StartsWith("== Play ==\ntabs: [Play] | Score | Settings\n", screen);
        Assert.Contains("label: Score\nlabel: 0\n", screen);
    }

    [Fact]
    public void ShakesScoreWhileTheThemePlaysUntilTheyPause()
    {
        // screens[0] ends with the audio start the shakes set off; screens[2], the page after one
        // second's wait, ends with the stop printed during the three-second wait; screens[3] shows
        // the paused page with the shake image faded.
        var output = Host.Run(Host.NewDataFolder(), "shake 3", "wait 1", "wait 3");
        var screens = Host.Screens(output);

        Assert.Contains("image: imgicon.png", screens[0]);
        Assert.Contains("audio: play\n", screens[0]);
        Assert.Contains("image: charlie.gif\nlabel: Score\nlabel: 3\n", screens[2]);
        Assert.DoesNotContain("imgshake.png", screens[2]);
        Assert.Contains("audio: stop\n", screens[2]);
        Assert.Contains("image: imgshake.png (faint)\nlabel: Score\nlabel: 3\n", screens[3]);
        // Three shakes start the theme only once.
        Assert.Single(Regex.Matches(output, "audio: play"));
    }

    [Fact]
    public void PausingOnANewCharacterUnlocksIt()
    {
        var screens = Host.Screens(Host.Run(Host.NewDataFolder(), "shake 12", "wait 3", "shake 1", "wait 1"));

        // These lines end screens[1] because the three-second pause after twelve shakes printed
        // them, not the shakes.
        Assert.EndsWith("vibrate: 100 ms\ntoast: Unlocked: Lebovsky\n", screens[1]);
        Assert.Contains("image: lebovsky.gif\nlabel: Score\nlabel: 13\n", screens[4]);
    }

    [Fact]
    public void TheReviewIsAskedForOnceOverAHundred()
    {
        var dataFolder = Host.NewDataFolder();
        var first = Host.Run(dataFolder, "shake 101", "wait 3");
        // Same folder, so the second run starts from 101 with the review already marked as asked;
        // twenty more shakes reach a further character but open no store page.
        var second = Host.Run(dataFolder, "shake 20", "wait 3");

        Assert.Single(Regex.Matches(first, "browser: https://play.google.com/store/apps/details\\?id=BelnoVio\n"));
        Assert.Contains("toast: Unlocked: Peter Griffin\n", second);
        Assert.DoesNotContain("browser:", second);
    }

    [Fact]
    public void TheScoreComesBackWithoutAnnouncingItsCharacterAgain()
    {
        var dataFolder = Host.NewDataFolder();
        Host.Run(dataFolder, "shake 12", "wait 3");

        Assert.Contains("label: Score\nlabel: 12\n", Host.Run(dataFolder));
        // The Play page's load alone, as on a phone where it comes before the page appears.
        var services = Host.AppServices(dataFolder);
        // No window opens here, so the stored state is loaded by hand, as CreateWindow does.
        services.GetRequiredService<IAppStateService>().LoadAsync().Wait();
        var play = services.GetRequiredService<MainAppPageViewModel>();
        var printed = Host.Printed(() =>
        {
            play.OnPageLoadCommand.Execute(null);
            // The wait leaves time for any toast to print before the capture ends.
            Thread.Sleep(3000);
        });
        Assert.Equal("lebovsky.gif", play.Image);
        Assert.DoesNotContain("toast:", printed);
    }

    [Fact]
    public void ShakesCountOnlyWhileTheAppIsAwake()
    {
        var screens = Host.Screens(Host.Run(Host.NewDataFolder(), "sleep", "shake 5", "resume", "shake 1"));

        // screens[3] is the page after resume: the five shakes during sleep left the score at 0.
        Assert.Contains("label: Score\nlabel: 0\n", screens[3]);
        Assert.Contains("label: Score\nlabel: 1\n", screens[4]);
    }

    [Fact]
    public void TheScoreTabMarksTheCharactersReachedAndTheNextOne()
    {
        var screens = Host.Screens(Host.Run(Host.NewDataFolder(), "shake 15", "wait 3", "tab Score", "tab Play", "shake 20", "wait 3", "tab Score"));

        // At 15 the first two characters are reached, the next one prints faint, and those beyond
        // it print as a name alone.
        Assert.StartsWith("== Score ==\ntabs: Play | [Score] | Settings\nlabel: 15\nimage: charlie.gif\nlabel: Chaplin\nimage: lebovsky.gif\nlabel: Lebovsky\nimage: snoopy.gif (faint)\nlabel: Snoopy (faint)\nlabel: Gangnam style\n", screens[3]);
        Assert.EndsWith("label: Mr Bean\nlabel: Ace Ventura\n", screens[3]);
        Assert.Contains("label: 35\n", screens[7]);
        // After 35, the reached set grows by one and the faint mark moves to the following
        // character.
        Assert.Contains("image: snoopy.gif\nlabel: Snoopy\nimage: gangnam.gif (faint)\nlabel: Gangnam style (faint)\nlabel: Snoop dogg\n", screens[7]);
    }

    [Fact]
    public void SettingsChangeTheLanguageShowTheVersionHideAQuoteAndLinkACoffee()
    {
        var output = Host.Run(Host.NewDataFolder(), "tab Settings", "pick LanguagePicker Spanish", "pick LanguagePicker English",
            "tap SecretImage", "tap SecretImage", "tap SecretImage", "tap SecretImage", "tap BuyMeACoffeeButton");
        var screens = Host.Screens(output);

        Assert.Contains("picker: [English] Spanish\nlabel: Version\nlabel: V1|1.0\n", screens[1]);
        Assert.StartsWith("== Ajustes ==\ntabs: Jugar | Puntos | [Ajustes]\nlabel: Idioma\npicker: English [Spanish]\n", screens[2]);
        Assert.Contains("button: Invítame a un café\n", screens[2]);
        Assert.StartsWith("== Settings ==\ntabs: Play | Score | [Settings]\nlabel: Language\n", screens[3]);
        // The quote toast comes once, on the fourth tap of the hidden image, so it sits in
        // screens[6], the page before that tap's.
        Assert.Single(Regex.Matches(output, "toast: Success is not final, failure is not fatal, it is the courage to continue that counts. Winston Churchill\n"));
        Assert.Contains("toast: Success", screens[6]);
        // The coffee button's browser line lands in screens[7], the page before the button's
        // command.
        Assert.Contains("browser: https://www.buymeacoffee.com/BelnoVio\n", screens[7]);
    }

    [Fact]
    public void FavouritesAreKeptAcrossStarts()
    {
        var dataFolder = Host.NewDataFolder();
        var favourites = Host.AppServices(dataFolder).GetRequiredService<IFavouriteService>();
        favourites.Add(new FavouriteContent { Name = "A" }).Wait();
        favourites.Add(new FavouriteContent { Name = "B" }).Wait();
        // Adding a name already present leaves the list unchanged.
        favourites.Add(new FavouriteContent { Name = "A" }).Wait();
        Assert.Equal(["A", "B"], favourites.Favourites.Select(f => f.Name));

        // Fresh services from the same folder start empty until LoadAsync reads the stored list.
        favourites = Host.AppServices(dataFolder).GetRequiredService<IFavouriteService>();
        favourites.LoadAsync().Wait();
        Assert.Equal(["A", "B"], favourites.Favourites.Select(f => f.Name));
        // A new object with the same name removes the stored entry, so matching goes by name.
        favourites.Remove(new FavouriteContent { Name = "A" }).Wait();
        Assert.Equal(["B"], favourites.Favourites.Select(f => f.Name));

        favourites = Host.AppServices(dataFolder).GetRequiredService<IFavouriteService>();
        favourites.LoadAsync().Wait();
        Assert.Equal(["B"], favourites.Favourites.Select(f => f.Name));
    }

    [Fact]
    public void TheScreensNoTabShowsOpenWithTheirTextsAndGoBack()
    {
        var phone = Host.Start(Host.NewDataFolder());
        var play = phone.Shown;
        void Open(Page page)
        {
            // The push runs on the dispatcher, so the short wait lets it finish before the check.
            _ = phone.Window.Page!.Navigation.PushAsync(page);
            phone.Execute("wait 0.2");
            Assert.Same(page, phone.Shown);
        }

        Open(phone.Services.GetRequiredService<BadgeUnlockedPage>());
        Assert.Contains("label: Congratulations!\nimage: imgreward.png\nlabel: You unlocked a new character\n", phone.Screen());
        ((BadgeUnlockedPageViewModel)phone.Shown.BindingContext).GoBackCommand.Execute(null);
        phone.Execute("wait 0.2");
        Assert.Same(play, phone.Shown);

        Open(phone.Services.GetRequiredService<LevelUpPage>());
        Assert.Contains("label: Congratulations!\nimage: imgreward.png\nlabel: You unlocked a new character\n", phone.Screen());
        // This page has no content, so only its opening is checked.
        Open(phone.Services.GetRequiredService<BadgePage>());
    }

    [Fact]
    public void ServicesNoPageCallsWork()
    {
        var phone = Host.Start(Host.NewDataFolder());
        var vibration = phone.Services.GetRequiredService<IVibrationService>();

        Assert.Equal("vibrate: 500 ms\nvibrate: cancel\n", Host.Printed(() =>
        {
            // The default duration of 500 ms shows in the printed line.
            Assert.True(vibration.StartVibrateAsync().Result);
            vibration.StopVibrateAsync().Wait();
        }));
        // The alert waits on the page for the user's answer.
        Assert.False(phone.Services.GetRequiredService<IAlertService>().ShowNotification(phone.Shown, "Title", "Message").IsCompleted);
    }
}
