/*
 * Checks the rules the app's jobs rely on: how a score maps to a character tag, how the score tab
 * marks reached and next characters, the list shuffle and random-pick extensions, and the inverse
 * boolean converter. The score-tab test resolves the app state and view model from a service
 * provider over a fresh data folder, so a score set through the app state shows up in the view
 * model.
 */
using BelnoVio.Application;
using BelnoVio.Application.ViewModels;
using BelnoVio.Contracts.Services;
using BelnoVio.DataProviderService;
using BelnoVio.DataProviderService.Services;
using Microsoft.Extensions.DependencyInjection;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AScoreGetsTheLastCharacterWhoseThresholdItReaches()
    {
        var data = new DataService();

        // Scores below the first threshold, even negative ones, get the first tag; 10 is the first
        // score that moves on.
        Assert.Equal("Chaplin", data.GetContentByScoreAsync(-1).Result.Tag);
        Assert.Equal("Chaplin", data.GetContentByScoreAsync(9).Result.Tag);
        Assert.Equal("Lebovsky", data.GetContentByScoreAsync(10).Result.Tag);
        Assert.Equal("Peter Griffin", data.GetContentByScoreAsync(130).Result.Tag);
        Assert.Equal("Ace Ventura", data.GetContentByScoreAsync(100000).Result.Tag);
    }

    [Fact]
    public void TheScoreTabMarksReachedAndNextAtTheThresholds()
    {
        var services = Host.AppServices(Host.NewDataFolder());
        var appState = services.GetRequiredService<IAppStateService>();
        var info = services.GetRequiredService<InfoPageViewModel>();
        // Each character becomes one letter: R when its background is touched, N when only its
        // opacity flag is set, - otherwise, giving 17 letters.
        string Marks() => string.Concat(info.Characters.Select(c => c.BackgroundTouched ? "R" : c.Opacity ? "N" : "-"));

        appState.SetScore(10);
        info.OnLoadCommand.Execute(null);
        Assert.Equal("RRN--------------", Marks());

        appState.SetScore(9);
        // After loading, a changed score needs OnAppearing to refresh the marks; at 9 only the
        // first character is reached.
        info.OnAppearingCommand.Execute(null);
        Assert.Equal("RN---------------", Marks());

        appState.SetScore(1500);
        info.OnAppearingCommand.Execute(null);
        // 1500 reaches every threshold, so no character is left marked as next.
        Assert.Equal("RRRRRRRRRRRRRRRRR", Marks());
    }

    [Fact]
    public void RandomizeOrderShufflesEveryItemInPlace()
    {
        var items = Enumerable.Range(0, 50).ToList();
        var none = new List<int>();

        items.RandomizeOrder();
        none.RandomizeOrder();

        Assert.NotEqual(Enumerable.Range(0, 50), items);
        // The sorted result equals the original range, so the shuffle only reorders.
        Assert.Equal(Enumerable.Range(0, 50), items.Order());
        Assert.Empty(none);
    }

    [Fact]
    public void RandomOrDefaultPicksAnItemOrDefault()
    {
        // A null or empty list yields null rather than throwing.
        Assert.Null(((List<string>)null!).RandomOrDefault());
        Assert.Null(new List<string>().RandomOrDefault());
        Assert.Contains(new List<string> { "a", "b" }.RandomOrDefault(), new[] { "a", "b" });
    }

    [Fact]
    public void InverseBooleanConverterNegatesOnlyForABooleanTarget()
    {
        var converter = new InverseBooleanConverter();

        Assert.Equal(false, converter.Convert(true, typeof(bool), null!, null!));
        Assert.Equal(true, converter.Convert(false, typeof(bool), null!, null!));
        // Any target type other than bool throws.
        Assert.Throws<InvalidOperationException>(() => converter.Convert(true, typeof(string), null!, null!));
        Assert.Throws<NotSupportedException>(() => converter.ConvertBack(true, typeof(bool), null!, null!));
    }
}
