/*
 * Shows a notification with a title and message on the given page.
 */
namespace BelnoVio.Contracts.Services;

public interface IAlertService
{
    public Task ShowNotification(Microsoft.Maui.Controls.Page page, string title, string message);
}
