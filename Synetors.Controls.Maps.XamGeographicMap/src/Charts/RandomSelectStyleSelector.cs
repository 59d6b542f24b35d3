using System;
using System.Windows;
using System.Windows.Controls;
#if !SILVERLIGHT
#endif
using System.Collections.ObjectModel;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A StyleSelector that randomly picks styles from the Styles collection based on the hash code of a data item.
    /// </summary>
    public class RandomSelectStyleSelector : StyleSelector
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RandomSelectStyleSelector()
            : base()
        {
            Styles = new ObservableCollection<Style>();
        }

        /// <summary>
        /// A collection of Styles to randomly select from.
        /// </summary>
        public ObservableCollection<Style> Styles
        {
            get;
            set;
        }

        /// <summary>
        /// Selects a random Style.
        /// </summary>
        /// <param name="item">Data item to be styled.</param>
        /// <param name="container">The container of the item.</param>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (Styles.Count > 0)
            {
                Random rand = new Random(item.GetHashCode());
                Style toReturn = Styles[rand.Next(0, Styles.Count)];
                return toReturn;
            }
            return base.SelectStyle(item, container);
        }
    }
}
