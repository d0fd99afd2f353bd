/*
 * Backs the settings page: it lists the languages offered by the localization service, switches
 * language when the selection changes, shows the app version, starts an animation on load and
 * opens an external support page. When the service returns null, the constructor falls back to an
 * empty list and an empty current language. It writes the selection field directly, so no language
 * change is triggered during construction.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using BelnoVio.Contracts.Services;
using BelnoVio.Domain.Contracts.Services;
using Microsoft.Maui.ApplicationModel;
using System.Collections.ObjectModel;

namespace BelnoVio.Application.ViewModels
{
    public class SettingsPageViewModel : ViewModelBase
    {
        #region Interfaces

        private readonly IDataService _dataService;
        private readonly ILocalizationService _localizationService;
        private readonly IAppStateService _appStateService;

        #endregion

        #region Variables

        private string _version = "";
        private string _languageSelected;
        private bool _isAnimationPlaying = false;

        /// <summary>
        /// Counts SecretFunction calls and is only ever incremented.
        /// </summary>
        private int RequestsToDisablePremium = 0;

        #endregion

        #region Commands 

        public Command SecretFunctionCommand => new Command(async () => await SecretFunction());
        public Command OnPageLoadCommand => new Command(() => Load());
        public Command BuyMeACoffeeCommand => new Command(async() => await BuyMeACoffeeAsync());


        #endregion

        #region Accessors     

        public ObservableCollection<string> Languages { get; set; }
        public string LanguageSelected
        {
            get => _languageSelected;
            set
            {
                _languageSelected = value;
                // The language is switched before the change notification is raised, and on every
                // assignment, even of the same value.
                _localizationService.ChangeLanguage(value);
                RaisePropertyChanged("LanguageSelected");
            }
        }
        public bool IsAnimationPlaying
        {
            get => _isAnimationPlaying;
            set
            {
                _isAnimationPlaying = value;
                RaisePropertyChanged("IsAnimationPlaying");
            }
        }
        public string Version
        {
            get => _version;
            set
            {
                _version = value;
                RaisePropertyChanged("Version");
            }
        }
        #endregion

        #region Constructor

        public SettingsPageViewModel(IDataService dataService, ILocalizationService localizationService, IAppStateService appStateService)
        {
            _dataService = dataService;
            _localizationService = localizationService;
            _appStateService = appStateService;

            var languages = _localizationService.GetAvailableLanguages() ?? new List<string>();
            _languageSelected = _localizationService.GetCurrentLanguage() ?? "";

            Languages = new ObservableCollection<string>(languages);

            // Example: build 12 and version 1.3 give "V12|1.3".
            Version = "V" + VersionTracking.Default.CurrentBuild + "|"+ VersionTracking.Default.CurrentVersion;
        }

        #endregion

        #region Methods

        private void Load()
        {
            // Called by the page load command; SecretFunction can later toggle this flag.
            IsAnimationPlaying = true;
        }

        private async Task SecretFunction()
        {
            RequestsToDisablePremium++;
            // The first three calls do nothing; the fourth and every later call toggle the
            // animation and show a quote toast, so the fourth turns a playing animation off and
            // the fifth turns it back on.
            if(RequestsToDisablePremium > 3)
            {
                IsAnimationPlaying = !IsAnimationPlaying;

                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                var text = "Success is not final, failure is not fatal, it is the courage to continue that counts. Winston Churchill";
                var toast = Toast.Make(text, ToastDuration.Long, 14);
                await toast.Show(cancellationTokenSource.Token);
            }
        }

        //Buy me a coffe
        private async Task BuyMeACoffeeAsync()
        {
            // Any failure to open the system browser is swallowed, and the page stays as it was.
            try
            {
                var url = new Uri("https://www.buymeacoffee.com/BelnoVio");
                await Browser.Default.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
            }
        }
        

        #endregion
    }
}
