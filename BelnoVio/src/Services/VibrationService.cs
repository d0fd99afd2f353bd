/*
 * Vibrates the phone for a span given in milliseconds and cancels it; both calls finish at once
 * and return completed tasks.
 */
using BelnoVio.Contracts.Services;

namespace BelnoVio.Services;

public class VibrationService : IVibrationService
{
    /// <summary>
    /// Answers false where the phone cannot vibrate.
    /// </summary>
    public Task<bool> StartVibrateAsync(int duration = 500)
    {
        if (!Vibration.Default.IsSupported)
        {
            return Task.FromResult(false);
        }
        // Returns straight away: the default 500 becomes a half-second vibration that runs on
        // unless cancelled.
        Vibration.Default.Vibrate(TimeSpan.FromMilliseconds(duration));
        return Task.FromResult(true);
    }

    public Task StopVibrateAsync()
    {
        Vibration.Default.Cancel();
        return Task.CompletedTask;
    }
}
