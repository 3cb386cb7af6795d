/*
 * Base class for view models: OnPropertyChanged raises PropertyChanged and defaults to the calling
 * member's name, so property setters can call it with no arguments.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NTCleaner
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
