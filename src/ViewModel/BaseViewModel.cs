using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Doaa.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name, so setters can call this with no
        /// argument; with no subscriber nothing is raised.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
