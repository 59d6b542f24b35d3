using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PropertyGrid.Source
{
    /// <summary>
    /// Implementacao que notifica quando uma propriedade eh alterada.
    /// </summary>
    public class GenericPropertyChanged : INotifyPropertyChanged
    {
        #region Propriedades

        /// <summary>
        /// Nota toda modificacao de propriedade
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Metodos protegidos

        /// <summary>
        /// Called when property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The event is raised only when it has subscribers, so publishing with no listeners is
            // not an error.
            if (this.PropertyChanged == null)
            {
            }
            else
                this.PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
            // Runs whether or not anyone subscribed, so subclasses always see every change.
            this.NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Override point for reacting to changes without subscribing to the event.
        /// </summary>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// Lets outside code raise a notification for any name, for example after changing state
        /// the class cannot observe.
        /// </summary>
        public void Update(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
