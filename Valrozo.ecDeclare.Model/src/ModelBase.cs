using System.ComponentModel;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Base class used to represent a data model object within the application.
    /// Deals with item updating required behavour and common functionality.
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        private string id;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the unique identifier for the object.
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                // Strings compare by value, so assigning an equal id raises no PropertyChanged.
                if (value != this.id)
                {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }
            
        protected void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Does nothing when no handler is subscribed, so models can change before any view
            // binds to them.
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                this.PropertyChanged(this, args);
            }
        }
    }
}
