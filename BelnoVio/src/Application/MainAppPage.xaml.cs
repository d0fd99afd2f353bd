/*
 * Plays an intro animation each time the page appears: the shake image fades out, the icon fades
 * in and jiggles sideways, and the text fades in and out. Everything then returns to its starting
 * opacity. The first appearance runs 4000 ms and later ones 2000 ms.
 */
using BelnoVio.Application.ViewModels;

namespace BelnoVio.Application;

public partial class MainAppPage : ContentPage
{
	/// <summary>
	/// Stays true only until the first OnAppearing, which gets the longer run.
	/// </summary>
	private bool _firstLoad = true;

	public MainAppPage(MainAppPageViewModel viewModel)
	{
		BindingContext = viewModel;
		InitializeComponent();
	}

	protected override async void OnAppearing()
	{
        base.OnAppearing();

        uint animationLength = 2000;
        if (_firstLoad)
        {
            animationLength = 4000;
        }
        _firstLoad = false;

        // A repeat appearance during a run adds nothing, because the running animation shares this
        // name.
        if (this.AnimationIsRunning("TransitionAnimation"))
            return;
        var animation = new Animation();
        // 1 - 0.4 is 0.6 opacity; on a 4000 ms run this fade takes 0 to 400 ms.
        animation.Add(0, 0.1, new Animation(v => imgshake.Opacity = v, 1 - 0.4, 0, easing: Easing.CubicIn));
        animation.Add(0, 0.1, new Animation(v => imgicon.Opacity = v, 0, 1, easing: Easing.CubicIn));
        animation.Add(0.4, 0.8, new Animation(v => textshakeme.Opacity = v, 0, 1, easing: Easing.CubicIn));
        // Each pass moves the icon 10 units right from d1 to d2, then back toward 0 starting at
        // d2.
        for (double d1 = 0.2; d1 <= 0.9; d1 += 0.05)
        {
            double d2 = d1 + 0.05;
            animation.Add(d1, d2, new Animation(v => imgicon.TranslationX = v, 0, 10, easing: Easing.CubicIn));
            animation.Add(d2, d1 + 0.1, new Animation(v => imgicon.TranslationX = v, 10, 0, easing: Easing.CubicIn));
        }
        animation.Add(0.9, 1.0, new Animation(v => textshakeme.Opacity = v, 1, 0, easing: Easing.CubicIn));
        animation.Add(0.9, 1.0, new Animation(v => imgicon.Opacity = v, 1, 0, easing: Easing.CubicIn));
        animation.Add(0.9, 1.0, new Animation(v => imgshake.Opacity = v, 0, 1 - 0.4, easing: Easing.CubicIn));
        // Ticks every 16 ms over animationLength; on first appearance that is 4000 ms, so the
        // 0.9–1.0 fade-out runs from 3600 to 4000 ms.
        animation.Commit(this, "TransitionAnimation", 16, animationLength);
    }
}
