/*
 * An exception that carries a load error value, so code catching it can tell which load failure
 * occurred without parsing a message.
 */
using System;

namespace Synetors.Controls.Grids.Primitives
{
	internal class WorkbookSerializationLoadException : Exception
	{
		#region Constructor

		internal WorkbookSerializationLoadException(WorkbookSerializationLoadError error)
		{
			this.Error = error;
		}

		#endregion // Constructor

		#region Properties

		internal WorkbookSerializationLoadError Error { get; private set; }

		#endregion // Properties
	}
}
