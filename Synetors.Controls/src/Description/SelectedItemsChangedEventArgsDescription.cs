/*
 * Description of the arguments of a selected items change, holding the old, new and current items
 * as object arrays and marking each property dirty when its array is assigned.
 */
using System;
using System.ComponentModel;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SelectedItemsChangedEventArgsDescription : Description
    {
		/// <summary>
		/// Virtual so the changing subclass can return its own name.
		/// </summary>
		public virtual 			string		Type					{ get { return "SelectedItemsChangedEventArgs"; } }

		#region OverridenDescriptions
		#endregion OverridenDescriptions

		#region NonMetadataPropertyBackers
		/// <summary>
		/// Arrays are stored as passed, so changing an element afterwards does not call MarkDirty;
		/// only assigning a new array does.
		/// </summary>
		private	Object[]	_oldItems;
		private	Object[]	_newItems;
		private	Object[]	_currentItems;
		#endregion NonMetadataPropertyBackers

		#region Properties
        [ClientName("oldItems")]
		public Object[] OldItems
		{
			get { return _oldItems; }
			set { _oldItems = value; MarkDirty("OldItems"); }
		}
        [ClientName("newItems")]
		public Object[] NewItems
		{
			get { return _newItems; }
			set { _newItems = value; MarkDirty("NewItems"); }
		}
        [ClientName("currentItems")]
		public Object[] CurrentItems
		{
			get { return _currentItems; }
			set { _currentItems = value; MarkDirty("CurrentItems"); }
		}
		#endregion Properties

		#region Constructors
        public SelectedItemsChangedEventArgsDescription()
        {
        }
		#endregion Constructors
    }
}
