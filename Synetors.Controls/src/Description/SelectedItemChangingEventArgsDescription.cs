/*
 * Description of the arguments of a selected item change in progress: the old and new items
 * inherited from the changed arguments, plus a Cancel flag.
 */
using System;
using System.ComponentModel;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SelectedItemChangingEventArgsDescription : SelectedItemChangedEventArgsDescription
    {
		/// <summary>
		/// Overrides the base virtual so instances report SelectedItemChangingEventArgs.
		/// </summary>
		public override 			string		Type					{ get { return "SelectedItemChangingEventArgs"; } }

		#region OverridenDescriptions
		#endregion OverridenDescriptions

		#region NonMetadataPropertyBackers
		/// <summary>
		/// Starts false; setting it marks Cancel dirty, like the inherited properties.
		/// </summary>
		private bool		_cancel;
		#endregion NonMetadataPropertyBackers

		#region Properties
        [ClientName("cancel")]
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; MarkDirty("Cancel"); }
		}
		#endregion Properties

		#region Constructors
        public SelectedItemChangingEventArgsDescription()
        {
        }
		#endregion Constructors
    }
}
