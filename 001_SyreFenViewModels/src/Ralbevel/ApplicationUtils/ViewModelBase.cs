using System.ComponentModel;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Base of all view models: raises PropertyChanged for the name it is given.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
