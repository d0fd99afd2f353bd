using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BelnoVio.Application.ViewModels
{
    //Clas to use communication with the MVVM "View" implemented in .xaml.cs
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// CallerMemberName fills the name when called without an argument; subclasses here pass
        /// names explicitly.
        /// </summary>
        public virtual void RaisePropertyChanged([CallerMemberName] string? property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
