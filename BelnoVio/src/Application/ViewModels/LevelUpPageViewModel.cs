namespace BelnoVio.Application.ViewModels
{
    public class LevelUpPageViewModel : ViewModelBase
    {
        public LevelUpPageViewModel()
        {
        }
    }
}
