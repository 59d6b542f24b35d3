using System;
using System.Collections.Generic;

using System.Linq;

using Synetors.Olap.Data;
using Synetors.Olap;
using Synetors.Olap.FlatData;

namespace Synetors.Controls.Grids.Grouping
{
    /// <summary>
    /// A flat data model provider that merges the grouped fields into a single hierarchy.
    /// </summary>
    public class GroupingFlatDataModelProvider : FlatDataModelProvider
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GroupingFlatDataModelProvider class using the specified settings.
        /// </summary>
        /// <param name="settings">The <see cref="IConnectionSettings"/> instance containing the connection settings.</param>
        public GroupingFlatDataModelProvider(IConnectionSettings settings)
            : base(settings)
        {

        }

        #endregion //Constructor

		#region MergeContext

		/// <summary>
		/// Identifies the area whose hierarchy is merged.
		/// </summary>
		protected internal enum MergeContext
		{
			/// <summary>
			/// The rows area.
			/// </summary>
			Rows,

			/// <summary>
			/// The rows groups area.
			/// </summary>
			RowsGroups,

			/// <summary>
			/// The columns area.
			/// </summary>
			Columns
		}

		#endregion //MergeContext

		#region Methods

		#region CreateMember

		protected override IMember CreateMember(
			String name, 
			String uniqueName, 
			String caption, 
			String parentUniqueName, 
			String levelName, 
			Int32 levelDepth, 
			ILevel parentLevel, 
			Int32 childCount, 
			Boolean drilledDown, 
			Boolean parentSameAsPrevious, 
			Boolean isTotal)
		{
			// Creates grouping members, which the merge code later casts to Member to reset
			// IsLoaded.
			return new Grouping.Member(
				name, 
				uniqueName, 
				caption, 
				parentUniqueName, 
				levelName, 
				levelDepth, 
				parentLevel, 
				childCount, 
				drilledDown, 
				parentSameAsPrevious, 
				isTotal);
		} 
		#endregion //CreateMember		
    
		#region GetMergedHierarchy

		/// <summary>
		/// Combines the level descriptors of every filter in areaItems into one hierarchy. It
		/// creates the hierarchy when hierarchy is null or unknown, and otherwise reshapes it in
		/// place. Returns the zero-based index of the last level that still matches, or -1 when
		/// nothing matches, no descriptors exist, or the hierarchy was just created.
		/// </summary>
		protected internal Int32 GetMergedHierarchy(IList<IAreaItemViewModel> areaItems, ICube cube, MergeContext mergeContext, ref IHierarchy hierarchy)
		{
			#region Determine Merge Context dimension name and create a list of all hierarchy fields

			String dimensionName;
			switch (mergeContext)
			{
				case MergeContext.Rows:
					dimensionName = "Rows";
					break;
				case MergeContext.RowsGroups:
					dimensionName = "RowsGroups";
					break;
				default:
					dimensionName = "Columns";
					break;
			}

			// Initialize list of level descriptors
			var haierarchyLevelDescriptors = new List<HierarchyLevelDescriptor>();

			// Step through all Fields of selected Attributes and combine the merged hierarchy
			foreach (IAreaItemViewModel areaItem in areaItems)
			{
				var filter = areaItem as IFilterViewModel;

				if (filter != null)
				{
					// Non-filter items are skipped. Each filter's hierarchy must already be
					// registered in DescriptorHierarchies.
					HierarchyDescriptor hierarchyDescriptor = DescriptorHierarchies[filter.Hierarchy];

					foreach (HierarchyLevelDescriptor levelDescriptor in hierarchyDescriptor.LevelDescriptors)
					{
						haierarchyLevelDescriptors.Add(levelDescriptor);
					}
				}
			}
			#endregion //Determine Merge Context dimension name and create a list of all hierarchy fields

			#region If there are no level descriptors, then break out

			// initial match index is base on zero index
			Int32 matchIndex = -1;
			if (haierarchyLevelDescriptors.Count == 0)
				return matchIndex;
			#endregion //If there are no level descriptors, then break out

			#region Create hierarchy and dimension if necessary

			HierarchyDescriptor hierarchyDescriptorMatch = null;

			if (hierarchy == null || false == DescriptorHierarchies.ContainsKey(hierarchy))
			{
				// The dimension is created and registered only once, so later merges reuse it.
				IDimension dimension = cube.Dimensions[dimensionName];
				if (dimension == null)
				{
					dimension = CreateDimension(dimensionName, dimensionName);
					AddDimension((Olap.Data.Base.Cube)cube, dimension);

					DimensionMetadata dimensionMetadata = new DimensionMetadata();
					dimensionMetadata.DimensionType = DimensionType.Measure;
					DimensionsInfo.Add(dimension, new DimensionInfo());
				}

				hierarchyDescriptorMatch = new HierarchyDescriptor();

				foreach (var hld in haierarchyLevelDescriptors)
				{
					hierarchyDescriptorMatch.LevelDescriptors.Add( hld );
				}

				// create hierarchy based on the level descriptors
				hierarchy = CreateHierarchy(dimension, hierarchyDescriptorMatch, dimensionName);

				// return the match index
				return matchIndex;
			}
			#endregion // Create hierarchy and dimension if necessary

			hierarchyDescriptorMatch = DescriptorHierarchies[hierarchy];

			#region Merge Level Descriptors and Hierarchies

			// Step through all hierarch level descriptors and find highest match
			for (Int32 i = 0; i < haierarchyLevelDescriptors.Count && i < hierarchyDescriptorMatch.LevelDescriptors.Count; i++)
			{
				// Only the shared leading prefix counts. For old levels A,B,C and new levels A,D
				// the match index is 0.
				if (hierarchyDescriptorMatch.LevelDescriptors[i] != haierarchyLevelDescriptors[i])
				{
					break;
				}

				matchIndex++;
			}

			// The same levels in the same order mean nothing changes.
			if (haierarchyLevelDescriptors.Count == hierarchyDescriptorMatch.LevelDescriptors.Count && 
				matchIndex == hierarchyDescriptorMatch.LevelDescriptors.Count - 1)
			{
				return matchIndex;
			}

			// If the levels below the last matched level change, the children of the last matched level should be cleared
			if (matchIndex > -1 && matchIndex < hierarchy.Levels.Count - 1)
			{
				ILevel hierarchyLevelToBeCleared = hierarchy.Levels[matchIndex];

				foreach (IMember member in hierarchyLevelToBeCleared.Members)
				{
					ClearMemberChildren( (Member)member );
					((Member)member).IsLoaded = false;
				}
			}

			#region Perf - Clean up data model - remove un-related cached data

			if (matchIndex < hierarchy.Levels.Count - 1)
			{
				var hierarchyCacheIndex = GetHierarchyCacheIndex(hierarchy);

				var dataProperty = from DataRowMetadata drm in DataTableMetadata.DataRows select drm.DataProperties[hierarchyCacheIndex];

				foreach (var dp in dataProperty)
				{
					// Cached values are trimmed to the kept levels. A match index of -1 trims them
					// to zero.
					dp.TrimToSize(matchIndex + 1);
				}
			}
			#endregion //Perf - Clean up data model - remove un-related cached data

			// Remove unmatched levels and level descriptors if any
			for (Int32 i = hierarchyDescriptorMatch.LevelDescriptors.Count - 1; i > matchIndex; i--)
			{
				ILevel olapLevel = hierarchy.Levels[i];

				RemoveLevel((Olap.Data.Base.Hierarchy)hierarchy, olapLevel);

				var olapLevelDescriptor = hierarchyDescriptorMatch.LevelDescriptors[i];

				hierarchyDescriptorMatch.LevelDescriptors.RemoveAt( i );

				// Remove from collections if needed
				if (LevelLevelDescriptors.ContainsKey(olapLevel))
				{
					LevelLevelDescriptors.Remove(olapLevel);

					IList<ILevel> levelsCollection;

					if (LevelDescriptorLevels.TryGetValue(olapLevelDescriptor, out levelsCollection))
					{
						levelsCollection.Remove(olapLevel);
					}
				}
			}

			// New levels are appended after the match. Each gets its position as depth and a
			// unique name made of the hierarchy name plus the bracketed level name.
			for (Int32 i = (matchIndex + 1); i < haierarchyLevelDescriptors.Count; i++)
			{
				// One level have been added to the hierarcy
				HierarchyLevelDescriptor levelDescriptor = haierarchyLevelDescriptors[i];
				hierarchyDescriptorMatch.LevelDescriptors.Add(levelDescriptor);

				// Level is added to the hierarchy
				var levelName = levelDescriptor.LevelName;
				String levelUniqueName = hierarchy.UniqueName + ".[" + levelName + "]";

				ILevel olapLevel = new FlatLevel(levelDescriptor, 
					levelName, 
					levelName, 
					levelUniqueName, 
					levelDescriptor.Description, 
					i, 
					hierarchy);

				AddLevel((Olap.Data.Base.Hierarchy)hierarchy, olapLevel);
			} 
			#endregion //Merge Level Descriptors and Hierarchies

			return matchIndex;
		}

		#endregion //GetMergedHierarchy	
    
		#endregion //Methods
    }
}
