/*
 * Observable list of AxisAnnotation that raises CollectionResetting, with null arguments, before
 * Clear removes the items, so handlers can still read what is being removed.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    [Widget()]
    [DontObfuscate()]
    public class AxisAnnotationCollection : ObservableCollection<AxisAnnotation>
    {
        public event EventHandler<EventArgs> CollectionResetting;

        protected override void ClearItems()
        {
            if (CollectionResetting != null)
            {
                CollectionResetting(this, null);
            }
            base.ClearItems();
        }
    }
}
