using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// A <see cref="XamToolbar"/> control member which renders a visual separator between two or more actions. It can be used to organize actions into natural groups.
	/// </summary>
	public class ToolActionSeparatorInfo : ToolActionInfo
	{

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolActionSeparatorInfo"/> class.
		/// </summary>
		public ToolActionSeparatorInfo()
		{
			// Converted through DeviceUtils rather than stored as a raw 2, so the default
			// separator thickness follows the device's pixel units.
			Size = DeviceUtils.ToPixelUnits(2);
		}
		#endregion

		#region ToolActionInfo

		#region PROPERTIES

		#region Public Properties

		#region ToolActionType
		/// <summary>
		/// Always Separator, even when IsGroupHeaderSeparator is true; that flag changes only the
		/// background, not the action type.
		/// </summary>
		internal override ToolActionType ToolActionType
		{
			get { return ToolActionType.Separator; }
		}
		#endregion //ToolActionType

		#region Size

		/// <summary>
		/// Gets or sets the separator size which is based on the toolbar's <see cref="XamToolbar.Orientation"/>. The default value is 2 device units.
		/// </summary>

		
		public double Size
		{
			// No range check is made here, so zero or a negative size is stored as given.
			get;
			set;
		}

		#endregion Size

		#region IsGroupHeaderSeparator

		/// <summary>
		/// Gets or sets the IsGroupHeaderSeparator. If set to true then there won't be any 
		/// Background around the Separator and thus the Original Background will be Visible.
		/// </summary>


		public bool IsGroupHeaderSeparator
		{
			get;
			set;
		}

		#endregion IsGroupHeaderSeparator
		#endregion //Public Properties

		#endregion // PROPERTIES
		#endregion // ToolActionInfo
	}
}
