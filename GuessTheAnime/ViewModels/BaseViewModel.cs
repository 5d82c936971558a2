/*
 * Base for the view models: OnPropertyChanged raises PropertyChanged, uses the calling member's
 * name by default, and does nothing when no one is subscribed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GuessTheAnime.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
