/*
 * Holds the options for loading workbook data: the categories to load (all by default),
 * fixed-decimal handling (off by default, 2 places), whether blanks are skipped, and a callback
 * that accepts or rejects the target worksheets and regions.
 */
using System;
using System.Collections.Generic;

using Synetors.Documents;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	using Synetors.Documents.PersistenceCore;


	internal class WorkbookSerializationLoadOptions
	{
		#region Constructor

		internal WorkbookSerializationLoadOptions()
		{
			this.CategoriesToLoad = WorkbookSerializationLoadCategories.AllGroup;
			this.FixedDecimalPlaceCount = 2;
		}

		#endregion // Constructor

		#region Properties

		public WorkbookSerializationLoadCategories CategoriesToLoad
		{
			get;
			set;
		}

		public int FixedDecimalPlaceCount
		{
			get;
			set;
		}

		public bool IsFixedDecimalEnabled
		{
			get;
			set;
		}

		public bool SkipBlanks
		{
			get;
			set;
		}

		/// <summary>
		/// Callback over worksheets, region addresses and a flag that returns a bool; it is left
		/// null unless a caller sets it.
		/// </summary>
		public Func<IList<Worksheet>, IList<WorksheetRegionAddress>, bool, bool> ValidateTargetAction
		{
			get;
			set;
		}

		#endregion // Properties
	}
}
