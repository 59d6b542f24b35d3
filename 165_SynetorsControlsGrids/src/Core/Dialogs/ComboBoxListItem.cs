using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Grids.Core.Dialogs
{
    /// <summary>
    /// Represents an item to be shown in a list control.
    /// </summary>
    public class ComboBoxListItem : INotifyPropertyChanged
    {
        private object dataValue;
        private string displayText;
        private object tag;

        /// <summary>
        /// Instantiates a new instance of the <see cref="ComboBoxListItem"/> class.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <param name="displayText">The display text.</param>
        public ComboBoxListItem(object dataValue, string displayText)
        {
            this.dataValue = dataValue;
            this.displayText = displayText;
        }

        /// <summary>
        /// Gets or sets the item's data value.
        /// </summary>
        public object DataValue
        {
            get
            {
                return this.dataValue;
            }

            set
            {
                // A reference match, including both being null, is not a change.
                if (value == this.dataValue)
                {
                    return;
                }

                // Equal values, such as boxed numbers, also count as no change, so listeners hear
                // only about real changes.
                if (value != null && value.Equals(this.dataValue))
                {
                    return;
                }

                this.dataValue = value;
                this.OnPropertyChanged("DataValue");
            }
        }

        /// <summary>
        /// Gets or sets the item's display text.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return this.displayText;
            }

            set
            {
                // String equality here compares by value, so setting identical text raises no
                // event.
                if (value == this.displayText)
                {
                    return;
                }

                this.displayText = value;
                this.OnPropertyChanged("DisplayText");
            }
        }

        /// <summary>
        /// Gets or sets an object containing additional user defined data.
        /// </summary>
        public object Tag
        {
            get
            {
                return this.tag;
            }

            set
            {
                // Compared by reference only; an equal but separate object still raises the event.
                if (value == this.tag)
                {
                    return;
                }

                this.tag = value;
                this.OnPropertyChanged("Tag");
            }
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayText;
        }

        private PropertyChangedEventHandler propertyChangedEventHandler;
        #region INotifyPropertyChanged Members

        /// <summary>
        /// The event is implemented explicitly, so it is reachable only through the
        /// INotifyPropertyChanged interface, which is how WPF binding subscribes.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                this.propertyChangedEventHandler = Delegate.Combine(this.propertyChangedEventHandler, value) as PropertyChangedEventHandler;
            }

            remove
            {
                this.propertyChangedEventHandler = Delegate.Remove(this.propertyChangedEventHandler, value) as PropertyChangedEventHandler;
            }
        }



        #endregion


        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if (this.propertyChangedEventHandler != null)
            {
                this.propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
