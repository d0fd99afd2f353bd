/*
 * Starts vibration for a duration, 500 by default, and stops it.
 */
namespace BelnoVio.Contracts.Services;

public interface IVibrationService
{
    Task<bool> StartVibrateAsync(int duration = 500);
    Task StopVibrateAsync();
}
