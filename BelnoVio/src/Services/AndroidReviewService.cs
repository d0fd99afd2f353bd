namespace BelnoVio.Services;

/// <summary>
/// Opens the app's page in the store, where the user can leave a review.
/// </summary>
public class AndroidReviewService : IReviewService
{
    public void LaunchReview()
    {
        var url = new Uri($"https://play.google.com/store/apps/details?id={AppInfo.Current.PackageName}");
        _ = Browser.Default.OpenAsync(url, BrowserLaunchMode.External);
    }
}
