/*
 * Gives derived model classes a shared way to tell subscribers by name which property changed.
 */
using System.ComponentModel;

namespace Valrozo.LabelGen.Model
{
    public class NotifyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void FirePropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            // With no subscribers the event is null, so nothing is raised.
            if (propertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
