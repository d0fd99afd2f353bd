/*
 * Declares app state: active or asleep, a score set from a shake counter, a review-request flag,
 * and loading and saving of that state.
 */
namespace BelnoVio.Contracts.Services;



public interface IAppStateService
{
    public bool AppActive { get; }
    public bool MustRequestReview { get; }
    public Task SetAppActive();
    public Task SetAppOnSleep();
    public Task LoadFromStorageAsync();
    public Task SaveAppStateAsync();
    public Task LoadAsync();
    public void SetScore(int shakeCounter);
    public int GetScore();

    public Task SetReviewRequested();
}
