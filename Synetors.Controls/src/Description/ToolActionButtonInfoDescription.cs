using System;
using System.Runtime.CompilerServices;




namespace Synetors.Controls.Description
{
		/// <summary>
		/// Describes a .NET object of type ToolActionButtonInfo for serialization and communication with a client.
		/// </summary>
    /// <remarks>NOTE: This class is only used to describe objects so that client-side components can determine their exact type.</remarks>
        [DontObfuscate, DontHide]
	public class ToolActionButtonInfoDescription : ToolActionInfoDescription
	{
        #region Static Properties

		/// <summary>
		/// Together with the alias, these marshalling fields mark this description to be sent by
		/// value under the name "ToolActionButtonInfo".
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		
		[DontObfuscate]
		private static string __marshalByValueAlias = "ToolActionButtonInfo";

        #endregion Static Properties

		// NOTE: we override Type so we can emit a strongly-typed value for derived types instead of the actual base class name.
		public override string Type
		{
			get
			{
				// This must match the name passed to RegisterDescriptionConstructor and Register,
				// or the client cannot map the value back to this type.
				return "ToolActionButtonInfo";
			}
		}
	
        #region Constructor

		public ToolActionButtonInfoDescription() : base()
		{
		}

        #endregion Constructor



		

		private string _displayType;
		[ClientName("displayType")]
		public string DisplayType
		{
			get { return _displayType; }
			// Every set marks the member dirty, even when the value is unchanged, so only members
			// that were assigned are treated as changed.
			set { _displayType = value; MarkDirty("DisplayType"); }
		}

        
	}
}
