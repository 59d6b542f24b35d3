/*
 * Description of the arguments of a selected items change in progress: the inherited old, new and
 * current item arrays, plus a Cancel flag.
 */
using System;
using System.ComponentModel;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SelectedItemsChangingEventArgsDescription : SelectedItemsChangedEventArgsDescription
    {
		public override 			string		Type					{ get { return "SelectedItemsChangingEventArgs"; } }

		#region OverridenDescriptions
		#endregion OverridenDescriptions

		#region NonMetadataPropertyBackers
		/// <summary>
		/// Starts false; its setter marks Cancel dirty, which is the same key the metadata types as
		/// Boolean.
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
        public SelectedItemsChangingEventArgsDescription()
        {
        }
		#endregion Constructors
    }
}
