/*
 * Collection of callout annotations that raises CollectionResetting just before it is cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	[DontObfuscate, Widget]
	public class CalloutAnnotationCollection : ObservableCollection<CalloutAnnotation>
	{
		public event EventHandler<EventArgs> CollectionResetting;

		protected override void ClearItems()
		{
			// Handlers run before base.ClearItems, so the items are still present when they run,
			// and they receive null event args.
			if (CollectionResetting != null)
			{
				CollectionResetting(this, null);
			}
			base.ClearItems();
		}

	}
}
