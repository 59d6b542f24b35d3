using System;
using System.Collections.Generic;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Interaction;


namespace Synetors.Documents.RichTextDocumentDesign
{
	/// <summary>
	/// Class hooked into the item-create event of the designer.
	/// </summary>
	internal class TelemetryDefaultInitializer : DefaultInitializer
	{
		#region Fields.

		/// <summary>
		/// List of logged controls so we don't send duplicate events.
		/// </summary>
		private static HashSet<Tuple<Type, int>> _loggedControls = new HashSet<Tuple<Type, int>>();

		#endregion Fields.

		/// <summary>
		/// Called by the base class when a new item is created. This allows the code to send a web request containing
		/// information about the new control. This is the core of the telemetry code.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="context"></param>
		public override void InitializeDefaults(ModelItem item, EditingContext context)
		{

			ViewItem view = item.View;

			// The key is the item type plus the hash of the platform object, or the view, or the
			// model item when there is no view. Each instance reports once per process, and equal
			// hashes for one type report only once.
			if (_loggedControls.Add(Tuple.Create(item.ItemType, (view == null ? (object)item : view.PlatformObject ?? view).GetHashCode())))
			{
				Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
			}

			// Reporting happens before the base defaults run, so those defaults play no part in
			// the key.
			base.InitializeDefaults(item, context);
		}

	}
}
