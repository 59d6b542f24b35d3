using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Helper base class to provide slicer axis that contains filters.
	/// use this class to create contain WHERE expression in Mdx query
	/// </summary>
	public class MdxSlicerAxisProviderBase : IMdxAxisProvider
	{
		private IEnumerable<IPivotDataSlicer> _externalSlicers;
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxSlicerAxisProviderBase"/> class.
		/// </summary>
		/// <param name="sourceState">State of the source.</param>
		/// <param name="mdxSettings">The MDX settings.</param>
		public MdxSlicerAxisProviderBase(DataSourceBase.DataSourceState sourceState, MdxSettings mdxSettings)
			: this(sourceState, mdxSettings, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MdxSlicerAxisProviderBase"/> class.
		/// </summary>
		/// <param name="sourceState">State of the source.</param>
		/// <param name="mdxSettings">The MDX settings.</param>
		/// <param name="slicers">The slicers.</param>
		public MdxSlicerAxisProviderBase(DataSourceBase.DataSourceState sourceState, MdxSettings mdxSettings, IEnumerable<IPivotDataSlicer> slicers)
		{
			SourceState = sourceState;
			MdxSettings = mdxSettings;
			_externalSlicers = slicers;
		}

		/// <summary>
		/// Gets the state of the source.
		/// </summary>
		/// <value>The state of the source.</value>
		public DataSourceBase.DataSourceState SourceState { get; private set; }

		/// <summary>
		/// Gets the MDX settings.
		/// </summary>
		/// <value>The MDX settings.</value>
		public MdxSettings MdxSettings { get; private set; }

		/// <summary>
		/// Creates the axis.
		/// </summary>
		/// <param name="axisIndex">Index of the axis.</param>
		/// <returns></returns>
		public virtual IMdxAxis CreateAxis(int axisIndex)
		{
			// The columns, rows, filters and measures filters are added to the axis in this order.
			// Each creator calls AddSet only when it returns non-null, so the set order follows
			// this sequence.
			MdxSlicerAxis mdxAxis = new MdxSlicerAxis(MdxSettings) { AxisIndex = axisIndex };
			// External slicers are passed only for the filters area, so only that area can receive
			// slicer-driven members.
			mdxAxis.ColumnsFilter = MdxSlicerAxisBuilder.CreateFilterElement(SourceState.Columns, mdxAxis, null);
			mdxAxis.RowsFilter = MdxSlicerAxisBuilder.CreateFilterElement(SourceState.Rows, mdxAxis, null);
			mdxAxis.FiltersFilter = MdxSlicerAxisBuilder.CreateFilterElement(SourceState.Filters, mdxAxis, _externalSlicers);
			mdxAxis.MeasureFilter = MdxSlicerAxisBuilder.CreateMeasureFilterElement(SourceState.Measures, mdxAxis);
			return mdxAxis;
		}

		#region MdxSlicerAxisBuilder

		/// <summary>
		/// Builds filters collection
		/// </summary>
		private static class MdxSlicerAxisBuilder
		{
			/// <summary>
			/// Creates the measure filter element.
			/// </summary>
			/// <param name="areaItemsCollection">The area items collection.</param>
			/// <param name="slicerAxis">The slicer axis.</param>
			/// <returns></returns>
			public static MdxAxisFilterElement CreateMeasureFilterElement(IList<IAreaItemViewModel> areaItemsCollection,
				IMdxAxis slicerAxis)
			{
				// When there are no measures at all, no set is added and null is returned.
				if (areaItemsCollection.Count == 0)
				{
					return null;
				}

				MdxAxisFilterElement axisFilter = new MdxAxisFilterElement();
				MdxElementCollectionElement filterElementCollection = new MdxElementCollectionElement();

				foreach (var areaItemViewModel in areaItemsCollection)
				{
					var measureViewModel = areaItemViewModel as IMeasureViewModel;
					if (measureViewModel != null)
					{
						var measure = measureViewModel.Measure;
						// Measures have no hierarchy depth here, so depth 0 is used.
						MdxSingleElement filterMemberElment = new MdxSingleElement(measure.UniqueName, measure.UniqueName, 0);
						filterElementCollection.AddElement(filterMemberElment);
					}
				}

				// The set is registered on the axis before the part is added to the filter. This
				// still works because the same filter object is held by reference.
				MdxSlicerSet filterSet = new MdxSlicerSet();
				filterSet.AddElement(axisFilter);
				slicerAxis.AddSet(filterSet);
				axisFilter.AddFilterPart(filterElementCollection, true);
				return axisFilter;
			}

			/// <summary>
			/// Creates the filter element.
			/// </summary>
			/// <param name="areaItemsCollection">The area items collection.</param>
			/// <param name="slicerAxis">The slicer axis.</param>
			/// <param name="slicers"></param>
			/// <returns></returns>
			public static MdxAxisFilterElement CreateFilterElement(IList<IAreaItemViewModel> areaItemsCollection, IMdxAxis slicerAxis, IEnumerable<IPivotDataSlicer> slicers)
			{
				// Any non-null slicer sequence counts, even an empty one. That changes both the
				// All-member skip below and the flag passed to AddFilterPart.
				bool hasExternalSlicers = slicers != null;
				MdxAxisFilterElement axisFilter = new MdxAxisFilterElement();
				foreach (var areaItemViewModel in areaItemsCollection)
				{
					var filterViewModel = areaItemViewModel as IFilterViewModel;
					if (filterViewModel != null && filterViewModel.FilterMembers != null)
					{
						MdxElementCollectionElement filterElementCollection = new MdxElementCollectionElement();
						IDictionary<string, MdxDimensionMember> members = new Dictionary<string, MdxDimensionMember>();
						// Calculated filter members are skipped, so they never reach the WHERE
						// axis.
						foreach (var filterMember in filterViewModel.FilterMembers)
						{
							if (filterMember.Member.IsCalculated)
							{
								continue;
							}

							MdxDimensionMember filterParentMember;

							// The dictionary lets a unique name that repeats in FilterMembers
							// reuse the first element created for it instead of building a new
							// one.
							if (!members.TryGetValue(filterMember.UniqueName, out filterParentMember))
							{
								filterParentMember = new MdxDimensionMember(    filterMember.UniqueName,
																				filterMember.UniqueName,
																				filterMember.Member.LevelDepth,
																				filterViewModel.Hierarchy.UniqueName,
																				null);
								members.Add(filterMember.UniqueName, filterParentMember);
							}

							// Filter is selected
							if (filterMember.IsSelected == true)
							{
								// Skipped when the "All" member is selected and there are no external slicers
								if (hasExternalSlicers || filterViewModel.IsAllSelected != true)
								{
									filterElementCollection.AddElement(filterParentMember);
								}
							} 
							// Filter is set to undefinded
							// We have to fill the childrens if can be changed
							else if (filterMember.IsSelected == null)
							{
								// For a partly selected member, the member itself is not added;
								// only its selected descendants are.
								FillFilterElement(filterMember, filterElementCollection, filterParentMember);
							}
						}
						// A part is added for every filter item, even when its collection stayed
						// empty.
						axisFilter.AddFilterPart(filterElementCollection, hasExternalSlicers);
					}
				}

				if (hasExternalSlicers)
				{
					// Slicers are grouped by target hierarchy so that each hierarchy contributes
					// one combined set.
					IEnumerable<IGrouping<IHierarchy, IPivotDataSlicer>> slicersGroupedByHierarchy = slicers.GroupBy(s => s.GetTargetHierarchy());
					foreach (IGrouping<IHierarchy, IPivotDataSlicer> group in slicersGroupedByHierarchy)
					{
						MdxElementCollectionElement filterElementCollection = new MdxElementCollectionElement();
						foreach (var slicer in group)
						{
							// A slicer is ignored when the filters area already holds that
							// hierarchy, so the area's own selection takes precedence.
							if (areaItemsCollection.Where(ai => ai is IFilterViewModel && ((IFilterViewModel)ai).Hierarchy == slicer.GetTargetHierarchy()).Count() <= 0)
							{
								var items = slicer.Items.Where(si => si.FilterSource.IsSelected == true || si.FilterSource.IsSelected == null).ToList();
								// A restriction is emitted only for a proper subset. With none
								// selected or all selected, the slicer adds nothing.
								if (items.Count > 0 && items.Count < slicer.Items.Count())
								{
									foreach (var item in items)
									{
										if (!item.FilterSource.Member.IsCalculated)
										{
											MdxSingleElement filterParentMember =
												new MdxSingleElement(item.FilterSource.Member.UniqueName,
																	item.FilterSource.Member.UniqueName,
																	item.FilterSource.Member.LevelDepth);

											filterElementCollection.AddElement(filterParentMember);
										}
									}
								}
							}
						}

						if (filterElementCollection.CollectionElements.Count > 0)
						{
							axisFilter.AddFilterPart(filterElementCollection, false);
						}
					}
				}

				// All filter parts are empty
				if (axisFilter.FilterCollection.Count == 0 && axisFilter.SingleFilterElements.Count == 0)
				{
					return null;
				}

				MdxSlicerSet filterSet = new MdxSlicerSet();
				filterSet.AddElement(axisFilter);
				slicerAxis.AddSet(filterSet);
				return axisFilter;
			}

			/// <summary>
			/// Walks down partly selected members recursively, adding fully selected descendants
			/// and passing each created member as the parent of the next level.
			/// </summary>
			private static void FillFilterElement(
				IFilterMember filterMember, 
				MdxElementCollectionElement filterElementCollection, 
				MdxDimensionMember parent)
			{
				MdxDimensionMember member;
				foreach (var childFilterMember in filterMember.FilterMembers)
				{
					member = new MdxDimensionMember(childFilterMember.UniqueName,
														childFilterMember.UniqueName,
														childFilterMember.Member.LevelDepth,
														filterMember.FilterViewModel.Hierarchy.UniqueName,
														parent);

					if (childFilterMember.IsSelected == true)
					{
						filterElementCollection.AddElement(member);
					}
					else if (childFilterMember.IsSelected == null)
					{
						FillFilterElement(childFilterMember, filterElementCollection, member);
					}
				}
			}

		}//MdxSlicerAxisBuilder
		#endregion //MdxSlicerAxisBuilder
	}
}
