using System;
using System.Windows;
using System.Windows.Controls;
#if !SILVERLIGHT
#endif
using System.Windows.Shapes;
using Synetors.Controls.Charts;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    using Synetors;

    /// <summary>
    /// A StyleSelector that generates styles that target shapes and set the fill property.  The Brush
    /// used is selected randomly from the Brushes pallete based on the data item's hash code.
    /// </summary>
    public class RandomFillStyleSelector : StyleSelector
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RandomFillStyleSelector()
            : base()
        {
            Brushes = new BrushCollection();
        }

        /// <summary>
        /// Pallete of Brushes used to select from randomly.
        /// </summary>
        public BrushCollection Brushes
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
            if (Brushes != null && Brushes.Count > 0)
            {
                Style style = new Style() { TargetType = typeof(Path) };
                Random rand = new Random(item.GetHashCode());
                Brush toReturn = Brushes[rand.Next(0, Brushes.Count)];
                style.Setters.Add(new Setter(Shape.FillProperty, toReturn));
                return style;
            }
            return base.SelectStyle(item, container);
        }
    }
}
