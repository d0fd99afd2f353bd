/*
 * Empty view model giving the badge page a binding context.
 */
namespace BelnoVio.Application.ViewModels
{
    public class BadgePageViewModel : ViewModelBase
    {
        public BadgePageViewModel()
        {
        }
    }
}
