using BelnoVio.Application.ViewModels;
using BelnoVio.Domain.Model;

namespace BelnoVio.Models
{
    /// <summary>
    /// A character as the Score tab lists it: its content, whether the score reached it, and
    /// whether it is the next one to reach.
    /// </summary>
    public class CharacterDescriptor : ViewModelBase
    {
        private readonly ContentDescriptor _content;

        public string Tag => _content.Tag;
        public string Image => _content.Image;
        public int Score => _content.Score;
        public bool BackgroundTouched { get; private set; }
        public bool Opacity { get; private set; }

        public CharacterDescriptor(ContentDescriptor content, bool backgroundTouched, bool opacity)
        {
            _content = content;
            BackgroundTouched = backgroundTouched;
            Opacity = opacity;
        }

        public void SetOpacityFromScore(bool backgroundTouched, bool opacity)
        {
            BackgroundTouched = backgroundTouched;
            Opacity = opacity;
            RaisePropertyChanged("BackgroundTouched");
            RaisePropertyChanged("Opacity");
        }
    }
}
