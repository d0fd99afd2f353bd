/*
 * Builds the character list for the info page and marks each entry against the stored score.
 * OnLoadAsync replaces the whole collection with fresh descriptors from the data service.
 * OnAppearingAsync reuses the existing descriptors and only recomputes their flags, so load must
 * run first for appearing to have anything to update. Both passes walk the list in order with the
 * same rule, so the flags depend on the order the data service returns.
 */
using BelnoVio.Contracts.Services;
using BelnoVio.Domain.Contracts.Services;
using BelnoVio.Models;
using System.Collections.ObjectModel;

namespace BelnoVio.Application.ViewModels
{
    public class InfoPageViewModel : ViewModelBase
    {
        #region Interfaces

        private readonly IDataService _dataService;
        private readonly IAppStateService _appStateService;

        #endregion

        #region Variables

        private ObservableCollection<CharacterDescriptor> _characters = new ObservableCollection<CharacterDescriptor>();
        private int _actualScore = 0;

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these properties builds a new Command that wraps the handler.
        /// </summary>
        public Command OnAppearingCommand => new Command(async () => await OnAppearingAsync());
        public Command OnLoadCommand => new Command(async () => await OnLoadAsync());

        #endregion

        #region Accessors

        public ObservableCollection<CharacterDescriptor> Characters
        {
            get => _characters;
            set
            {
                _characters = value;
                RaisePropertyChanged("Characters");
            }
        }
        public int ActualScore
        {
            get => _actualScore;
            set
            {
                _actualScore = value;
                RaisePropertyChanged("ActualScore");
            }
        }

        #endregion

        #region Constructor

        public InfoPageViewModel(IDataService dataService, IAppStateService appStateService)
        {
            _dataService = dataService;
            _appStateService = appStateService;
        }

        #endregion

        #region Event handlers

        private async Task OnLoadAsync()
        {
            var contents = _dataService.Get();
            var characters = new ObservableCollection<CharacterDescriptor>();
            // Assigns the field, not ActualScore, so no change notification for the score is
            // raised here; only the Characters assignment below notifies the view.
            _actualScore = _appStateService.GetScore();
            bool backgroundTouched = false;
            bool opacity = false;
            // Trace with scores 0, 10, 20, 30 and a score of 15: the first two get (reached, no
            // opacity), 20 gets (not reached, opacity) because the entry before it was reached,
            // and 30 gets (not reached, no opacity).
            foreach (var content in contents)
            {
                // Opacity keeps its previous value when an entry is reached.
                if (_actualScore >= content.Score)
                {
                    backgroundTouched = true;
                }
                else
                {
                    opacity = false;
                    if (backgroundTouched)
                    {
                        opacity = true;
                    }
                    backgroundTouched = false;
                }
                var character = new CharacterDescriptor(content, backgroundTouched, opacity);
                characters.Add(character);
            }
            Characters = characters;
        }

        private async Task OnAppearingAsync()
        {
            ActualScore = _appStateService.GetScore();

            bool backgroundTouched = false;
            bool opacity = false;
            foreach (var character in Characters)
            {
                if (ActualScore >= character.Score)
                {
                    backgroundTouched = true;

                }
                else
                {
                    opacity = false;
                    if (backgroundTouched)
                    {
                        opacity = true;
                    }
                    backgroundTouched = false;
                }
                character.SetOpacityFromScore(backgroundTouched, opacity);
            }
        }

        #endregion
    }
}
