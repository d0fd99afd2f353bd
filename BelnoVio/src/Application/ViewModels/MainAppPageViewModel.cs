/*
 * Turns device shakes into a score and shows the character unlocked by that score. Shake events
 * raise the score and play looping music. A 250 ms timer decides when shaking has stopped; it then
 * silences the music and looks up content for the score, and if the content changed it vibrates,
 * shows a toast and may ask for a review. OnLoadAsync must run before shakes count, because it
 * restores the score and starts the accelerometer and timer.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using BelnoVio.Contracts.Services;
using BelnoVio.Domain.Contracts.Services;
using BelnoVio.Services;
using Microsoft.Maui.Devices.Sensors;
using Plugin.Maui.Audio;

namespace BelnoVio.Application.ViewModels
{  
    public class MainAppPageViewModel : ViewModelBase
    {
        #region Interfaces

        private readonly IAppStateService _appStateService;
        private readonly IDataService _dataService;
        private readonly IVibrationService _vibrationService;
        private IAudioPlayer _audioPlayer;
        private readonly IReviewService _reviewService;

        #endregion

        #region Commands

        public Command OnAppearingCommand => new Command(async () => await OnAppearingAsync());
        public Command OnPageLoadCommand => new Command(async () => await OnLoadAsync());

        #endregion

        #region Variables

        private bool _isShakeActive = false;
        private int _actualScore = 0;

        private DateTime _lastShakeTimestamp = DateTime.Now;

        private System.Timers.Timer _resetVisibilityTimer;

        private string _image = "";
        private string _description = "";

        #endregion

        #region Accessors

        public bool IsShakeActive
        {
            get => _isShakeActive;
            set
            {
                _isShakeActive = value;
                RaisePropertyChanged("IsShakeActive");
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
        public string Image
        {
            get => _image;
            set
            {
                _image = value;
                RaisePropertyChanged("Image");
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        #endregion

        #region Constructor

        public MainAppPageViewModel(IAppStateService appStateService, IDataService dataService, IVibrationService vibrationService, IReviewService reviewService)
        {
            _appStateService = appStateService;
            _dataService = dataService;
            _vibrationService = vibrationService;
            _reviewService = reviewService;  
            // Opens theme.mp3 from the app package and blocks on the result; because the view
            // model is a singleton, it holds this one looping player for the app's lifetime.
            var audioStream = FileSystem.OpenAppPackageFileAsync("theme.mp3").Result;
            _audioPlayer = AudioManager.Current.CreatePlayer(audioStream);
            _audioPlayer.Loop = true;
        }

        #endregion

        #region Methods

        private void StartShakeDetector()
        {
            if (Accelerometer.Default.IsSupported)
            {
                // Subscribing only while not monitoring keeps a repeated load from attaching the
                // handler twice.
                if (!Accelerometer.Default.IsMonitoring)
                {
                    Accelerometer.Default.ShakeDetected += Accelerometer_ShakeDetected;
                    
                    Accelerometer.Default.Start(SensorSpeed.Fastest);
                }
            }

            // The timer is created once, and later calls leave it running; AutoReset makes it fire
            // every 250 ms.
            if (_resetVisibilityTimer == null)
            {
                _resetVisibilityTimer = new System.Timers.Timer(250);
                _resetVisibilityTimer.Elapsed += OnResetVisibilityTimerElapsedEvent;
                _resetVisibilityTimer.AutoReset = true;
                _resetVisibilityTimer.Interval = 250;
                _resetVisibilityTimer.Start();
            }
        }

        private void StopShakeDetector()
        {
            if (Accelerometer.Default.IsSupported)
            {
                // Stops and detaches only while monitoring; the visibility timer keeps running.
                if (Accelerometer.Default.IsMonitoring)
                {
                    Accelerometer.Default.Stop();
                    Accelerometer.Default.ShakeDetected -= Accelerometer_ShakeDetected;
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, and the content lookup and
        /// toast are waited on synchronously, so each tick finishes only after they complete.
        /// </summary>
        private void OnResetVisibilityTimerElapsedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            var span = DateTime.Now - _lastShakeTimestamp;
            // Example: with a shake at t = 0, the tick at 250 ms sees 250 ms and marks shaking
            // active; the first tick at or after 2000 ms takes this branch and ends it.
            if (span.TotalMilliseconds >= 2000)
            {
                if (_isShakeActive)
                {
                    IsShakeActive = false;

                    if (_audioPlayer.IsPlaying)
                    {
                        _audioPlayer.Stop();
                    }                     
                }

                // Because image paths are compared, the vibration, toast and review check happen
                // only when the score moves into a different content entry, not on every idle
                // tick.
                var content = _dataService.GetContentByScoreAsync(_actualScore).Result;
                if (content.Image != Image)
                {
                    Image = content.Image;
                    Description = content.Tag;
                    _vibrationService.StartVibrateAsync(100);
                    ShowNotificationCharacterUnlockedAsync(content.Tag).Wait();
                    // Needs a score above 100, for example 101; the request is then recorded
                    // through SetReviewRequested.
                    if (_actualScore > 100 && _appStateService.MustRequestReview)
                    {
                        _reviewService.LaunchReview();
                        _appStateService.SetReviewRequested();
                    }
                }
            }
            else
            {
                if (!_isShakeActive)
                {
                    IsShakeActive = true;
                }
            }
            // Runs on every tick in both branches, so the stored score trails the live one by at
            // most one interval.
            _appStateService.SetScore(ActualScore);
        }

        private async Task ShowNotificationCharacterUnlockedAsync(string character)
        {
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            var text = $"Unlocked: {character}";
            var toast = Toast.Make(text, ToastDuration.Long, 14);
            await toast.Show(cancellationTokenSource.Token);
        }



        #endregion

        #region Event handlers


        private void Accelerometer_ShakeDetected(object sender, EventArgs e)
        {
            // Shakes count only while the app state reports the app as active; other shakes
            // neither raise the score nor reset the idle timestamp.
            if (_appStateService.AppActive)
            {
                ActualScore = ActualScore + 1;
                _lastShakeTimestamp = DateTime.Now;
                if (!_audioPlayer.IsPlaying)
                {
                    _audioPlayer.Play();
                }
            }
        }

        private async Task OnLoadAsync()
        {
            // Restores the stored score first, so a character reached before is not announced again.
            ActualScore = _appStateService.GetScore();

            // Image is set before the detector starts, so the first idle tick finds the same image
            // and skips the vibration and toast.
            var content = await _dataService.GetContentByScoreAsync(_actualScore);
            
            Image = content.Image;
            Description = content.Tag;

            StartShakeDetector();
        }

        private async Task OnAppearingAsync()
        {            
            // Refreshes the picture when the page reappears, without waiting for the next idle
            // tick; no vibration or toast is triggered here.
            var content = await _dataService.GetContentByScoreAsync(_actualScore);
            
            if(content.Image != Image)
            {
                Image = content.Image;
                Description = content.Tag;
            }
        }

        #endregion
    }
}
