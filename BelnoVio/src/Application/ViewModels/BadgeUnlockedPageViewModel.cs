namespace BelnoVio.Application.ViewModels
{
    /// <summary>
    /// Holds no state; gives the page a binding context through DI, and goes back one page.
    /// </summary>
    public class BadgeUnlockedPageViewModel: ViewModelBase
    {
        public Command GoBackCommand => new Command(async () => await Shell.Current.GoToAsync(".."));

        public BadgeUnlockedPageViewModel()
        {
        }
    }
}
