/*
 * Shows an alert with a single OK button on the given page; completes once dismissed.
 */
using BelnoVio.Contracts.Services;

namespace BelnoVio.Services;

public class AlertService : IAlertService
{
    public Task ShowNotification(Page page, string title, string message)
    {
        return page.DisplayAlertAsync(title, message, "OK");
    }
}
