namespace Valrozo.Infrastructure.UI.Wpf
{
    using System.ComponentModel;

    /// <summary>
    /// Base class of the view models; raises <see cref="PropertyChanged"/> for the bound views.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for all properties.
        /// </summary>
        protected void NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged(string.Empty);
        }
    }
}
