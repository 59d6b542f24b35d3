using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Represents MDX Slicer Axis.
	/// </summary>
    public class MdxSlicerAxis : MdxAxis, IMdxSlicerAxis, IMdxExtendedFilterInfo, IMdxFilterInfo
    {
        /// <summary>
        /// The axis type is fixed as the filter axis for every slicer.
        /// </summary>
        public MdxSlicerAxis(MdxSettings settings)
            : base(MdxAxis.OlapAxisType.FilterAxis, settings)
		{

		}

		#region IMdxSlicerAxis implementation
		/// <summary>
		/// Gets or sets filter information and sets it as column filter.
		/// </summary>
		public IAxisFilterElement ColumnsFilter { get; set; }
		/// <summary>
		/// Gets or sets filter information and sets it as row filter.
		/// </summary>
		public IAxisFilterElement RowsFilter { get; set; }
		/// <summary>
		/// Gets or sets filter information and sets it as normal filter.
		/// </summary>
		public IAxisFilterElement FiltersFilter { get; set; }
		/// <summary>
		/// Gets or sets measure filter.
		/// </summary>
		public IAxisFilterElement MeasureFilter { get; set; }
		#endregion IMdxSlicerAxis implementation

		#region IMdxExtendedFilterInfo implementation

		/// <summary>
		/// Implemented explicitly, so it is reachable only through IMdxExtendedFilterInfo; it
		/// starts null, which the query builder treats as having no elements.
		/// </summary>
		IList<IMdxElement> IMdxExtendedFilterInfo.FilterElements { get; set; }

		#endregion IMdxExtendedFilterInfo implementation
	}
}
