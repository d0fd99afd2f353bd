using BelnoVio.Contracts.Services;

namespace BelnoVio.Services;

/// <summary>
/// Holds whether the app is active, and keeps the score and whether the review was asked for in
/// SecureStorage as JSON, so both come back at the next start.
/// </summary>
public class AppStateService : IAppStateService
{
    private string _storagetoken = "app_state";

    private AppState _state = new AppState();

    public bool AppActive { get; private set; }
    public bool MustRequestReview => !_state.ReviewRequested;

    public Task SetAppActive()
    {
        AppActive = true;
        return Task.CompletedTask;
    }

    public async Task SetAppOnSleep()
    {
        AppActive = false;
        await SaveAppStateAsync();
    }

    public async Task LoadFromStorageAsync()
    {
        var result = await SecureStorage.Default.GetAsync(_storagetoken);
        // When nothing is stored yet, the app starts from a score of 0.
        if (result is not null)
        {
            _state = System.Text.Json.JsonSerializer.Deserialize<AppState>(result) ?? new();
        }
    }

    public async Task SaveAppStateAsync()
    {
        var json = System.Text.Json.JsonSerializer.Serialize(_state);
        await SecureStorage.Default.SetAsync(_storagetoken, json);
    }

    public async Task LoadAsync()
    {
        await LoadFromStorageAsync();
    }

    public void SetScore(int shakeCounter)
    {
        _state.Score = shakeCounter;
        _ = SaveAppStateAsync();
    }

    public int GetScore() => _state.Score;

    public async Task SetReviewRequested()
    {
        _state.ReviewRequested = true;
        await SaveAppStateAsync();
    }

    private class AppState
    {
        public int Score { get; set; }
        public bool ReviewRequested { get; set; }
    }
}
