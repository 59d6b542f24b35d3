/*
 * Description of the arguments of a selected item change, holding the previous and new item as
 * plain objects and marking each property dirty when it is set.
 */
using System;
using System.ComponentModel;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SelectedItemChangedEventArgsDescription : Description
    {
		/// <summary>
		/// Declared virtual so that SelectedItemChangingEventArgsDescription can report its own
		/// type name.
		/// </summary>
		public virtual 			string		Type					{ get { return "SelectedItemChangedEventArgs"; } }

		#region OverridenDescriptions
		#endregion OverridenDescriptions

		#region NonMetadataPropertyBackers
		/// <summary>
		/// Any object or null is stored, with no type check.
		/// </summary>
		private Object		_oldItem;
		private Object		_newItem;
		#endregion NonMetadataPropertyBackers

		#region Properties
        [ClientName("oldItem")]
		public Object OldItem
		{
			get { return _oldItem; }
			set { _oldItem = value; MarkDirty("OldItem"); }
		}
        [ClientName("newItem")]
		public Object NewItem
		{
			get { return _newItem; }
			set { _newItem = value; MarkDirty("NewItem"); }
		}
		#endregion Properties

		#region Constructors
        public SelectedItemChangedEventArgsDescription()
        {
        }
		#endregion Constructors
    }
}
