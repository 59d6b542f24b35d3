using System.Windows;

namespace Synetors.Controls.Grids.Primitives
{
	#region HTMLWorkbookSerializationProvider

	/// <summary>
	/// Load/Save HTML clipboard formats support
	/// </summary>
	internal class HTMLWorkbookSerializationProvider : WorkbookSerializationProviderBase
	{

		#region Constructor

		/// <summary>
		/// Creates a new instance of the HTMLWorkbookSerializationProvider
		/// </summary>
		internal HTMLWorkbookSerializationProvider() : base(DataFormats.Html)
		{
		}

		#endregion // Constructor

		#region Methods

		#region Overrides

            #region Load

		/// <summary>
		/// Load an HTML clipboard
		/// </summary>
		/// <param name="context">Details during a load operation</param>
		public override bool Load(WorkbookDataObjectLoadContext context)
		{
			// Always declines, so HTML clipboard data is never loaded by this provider.
			return false;
		}

            #endregion // Load

            #region Save

		/// <summary>
		/// Save an HTML clipboard
		/// </summary>
		/// <param name="context">Details during a save operation</param>
		public override void Save(WorkbookDataObjectSaveContext context)
		{

		}

            #endregion // Save

		#endregion // Overrides

		#endregion // Methods
	}

	#endregion // HTMLWorkbookSerializationProvider
}
