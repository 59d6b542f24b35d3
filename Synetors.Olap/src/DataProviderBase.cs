using System;
using System.ComponentModel;
using System.Collections.Generic;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using System.Security.Permissions;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents the base class for implementing a data provider for a <see cref="XmlaDataSource"/>.
    /// </summary>
    public abstract class DataProviderBase : IDataProvider
    {
        /// <summary>
        /// Gets the connection settings for the current connection.
        /// </summary>
        /// <value>The connection settings.</value>
        public abstract IConnectionSettings ConnectionSettings { get; } 
        
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadSchema method.
        /// </summary>
        public abstract void LoadSchemaAsync();

        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadCubes method.
        /// </summary>
        /// <param name="catalogName">The name of the database.</param>
        public abstract void LoadCubesAsync(string catalogName);
        
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMeasureGroupDimensions method.
        /// </summary>
        /// <param name="cube">The cube for which the measure groups dimensions are to be loaded.</param>
        public abstract void LoadMeasureGroupDimensionsAsync(ICube cube);
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadDimensions method.
        /// </summary>
        /// <param name="cube">The cube for which the dimensions are to be loaded.</param>
        public abstract void LoadDimensionsAsync(ICube cube);
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMeasureGroups method.
        /// </summary>
        /// <param name="cube">The cube for which the measure groups are to be loaded.</param>
        public abstract void LoadMeasureGroupsAsync(ICube cube);
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMeasures method.
        /// </summary> 
        /// <param name="cube">The cube for which the measures are to be loaded.</param>
        public abstract void LoadMeasuresAsync(ICube cube);
        /// <summary>
        /// Loads the key performance indicators of a cube; a provider without them completes at once.
        /// </summary>
        /// <param name="cube">The cube for which the KPIs are to be loaded.</param>
        public virtual void LoadKpisAsync(ICube cube)
        {
            OnLoadKpisCompleted(new AsyncCompletedEventArgs(null, false, cube));
        }
        
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMembers method.
        /// </summary>
        /// <param name="cube">The cube for which the dimension members are to be loaded.</param>
        /// <param name="member">The parent member for which the children members are to be loaded.</param>
        public abstract void LoadMembersAsync(ICube cube, IMember member);

        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMembers method.
        /// </summary>
        /// <param name="cube">The cube for which the dimension members are to be loaded.</param>
        /// <param name="filterMember">The member for which the children members are to be loaded.</param>
        public abstract void LoadMembersAsync(ICube cube, IFilterMember filterMember);

        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMembers method.
        /// </summary>
        /// <param name="cube">The cube for which the members are to be loaded.</param>
        /// <param name="level">The level for which the members are to be loaded.</param>
        public abstract void LoadMembersAsync(ICube cube, ILevel level);
        
        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMembers method.
        /// </summary>
        /// <param name="cube">The cube for which the members are to be loaded.</param>
        /// <param name="hierarchy">The hierarchy for which the members are to be loaded.</param>
        /// <remarks>This method is called for hierarchies of cubes that do not have filter members</remarks>
        public abstract void LoadMembersAsync(ICube cube, IHierarchy hierarchy);

        /// <summary>
        /// When implemented in a derived class, provides implementation for the LoadMembers method.
        /// </summary>
        /// <param name="cube">The cube for which the members are to be loaded.</param>
        /// <param name="filterViewModel">The filter they contains the member for which the members are to be loaded.</param>
        /// <param name="memberUniqueName">The member for which the members are to be loaded.</param>
        /// <param name="treeOpValue">The value which specifies which members are to be retrieved.</param>
        /// <param name="action">The delegate which gets called when the method is completed.</param>
        /// <remarks>This method is called for filter member types that support virtualization, that is
        /// for which the data providers does not provide all the member descendants at ones and thus 
        /// it is possible to search for them.</remarks>
        public virtual void LoadMembers(ICube cube, 
            IFilterViewModel filterViewModel,
            string memberUniqueName,
            int treeOpValue, 
            Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
        }

        /// <summary>
        /// Occurs when a LoadSchema method call completes.
        /// </summary>
        public event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;
        
        /// <summary>
        /// Occurs when a LoadCubes method call completes.
        /// </summary>
        public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;
        
        /// <summary>
        /// Occurs when a LoadMeasureGroupDimensions method call completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupDimensionsCompleted;
        /// <summary>
        /// Occurs when a LoadMeasureGroups method call completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;
        /// <summary>
        /// Occurs when a LoadMeasures method call completes.
        /// </summary> 
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

        public event EventHandler<AsyncCompletedEventArgs> LoadKpisCompleted;
        /// <summary>
        /// Occurs when a LoadDimensions method call completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;
        /// <summary>
        /// Occurs when a LoadMembers method call completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

        /// <summary>
        /// Adds the record to the collection of cubes in the schema. 
        /// </summary>
        /// <param name="schema">The schema model with the CubesCollection.</param>
        /// <param name="cube">The cube to be added to the collection of cubes.</param>
        protected static void AddCube(OlapSchema schema, ICube cube)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }

            // The cube is appended with no duplicate check, so the order of calls decides the
            // order of cubes in the schema.
            schema.CubesCollection.Add(cube);
        }
        
        /// <summary>
        /// Clears the cube collection from the schema. 
        /// </summary>
        /// <param name="schema">The schema model with the CubesCollection.</param>
        protected static void ClearCubes(OlapSchema schema)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }

            // This empties the whole cube list, typically before it is filled again for a new
            // catalog.
            schema.CubesCollection.Clear();
        }

        /// <summary>
        /// Adds the dimension to the collection of cubes in the schema. 
        /// </summary>
        /// <param name="cube">The cube with the DimensionsCollection.</param>
        /// <param name="dimension">The dimension to be added to the collection of cubes.</param>
        protected static void AddDimension(Cube cube, IDimension dimension)
        {
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }
            if (dimension == null)
            {
                throw new ArgumentNullException("dimension");
            }
            
            cube.DimensionsCollection.Add(dimension);
        }
        
        /// <summary>
        /// Adds the measure group to the measure group dimensions in the cube. 
        /// </summary>
        /// <param name="cube">The cube with the DimensionsCollection.</param>
        /// <param name="measureGroupUniqueName">The measure group unique name to be added to the measure group dimensions.</param>
        /// <param name="dimensionUniqueName">The dimension unique name to be added to the measure group dimensions.</param>
        protected static void AddMeasureGroupDimensions(Cube cube, string measureGroupUniqueName, string dimensionUniqueName)
        {
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }

            // This takes the first measure group whose UniqueName matches. String == is an
            // ordinal, case-sensitive comparison, so names must match exactly.
            IMeasureGroup itemGroup = null;
            foreach (IMeasureGroup item in cube.MeasureGroups)
            {
                if (item.UniqueName == measureGroupUniqueName)
                {
                    itemGroup = item;
                    break;
                }
            }

            // This is the same exact-match lookup as above, run over the cube's dimensions.
            IDimension dimension = null;
            foreach (IDimension item in cube.Dimensions)
            {
                if (item.UniqueName == dimensionUniqueName)
                {
                    dimension = item;
                    break;
                }
            }

            // If either unique name is not found in the cube, the call does nothing and does not
            // report it. So measure groups and dimensions must already be loaded into the cube
            // before their pairings are added.
            if (itemGroup != null && dimension != null)
            {
                // Each measure group maps to a list of distinct dimensions. Adding the same pair
                // twice, for example the same group and dimension names again, leaves only one
                // entry in the list.
                if (cube.MeasureGroupDimensions.ContainsKey(itemGroup))
                {
                    List<IDimension> dim = cube.MeasureGroupDimensions[itemGroup];
                    if (!dim.Contains(dimension))
                    {
                        dim.Add(dimension);
                    }
                }
                else
                {
                    cube.MeasureGroupDimensions.Add(itemGroup, new List<IDimension>() { dimension });
                }
            }
        }

        /// <summary>
        /// Adds the measure group to the collection of measure groups in the cube. 
        /// </summary>
        /// <param name="cube">The cube with the MeasureGroupsCollection.</param>
        /// <param name="measureGroup">The measure group to be added to the collection of measure groups.</param>
        protected static void AddMeasureGroup(Cube cube, IMeasureGroup measureGroup)
        {
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }
            if (measureGroup == null)
            {
                throw new ArgumentNullException("measureGroup");
            }

            cube.MeasureGroupsCollection.Add(measureGroup);
        }

        /// <summary>
        /// Adds a member to a parent member in the cube dimension.
        /// </summary>
        /// <param name="parentMember">The member to which the child member will be added. </param>
        /// <param name="member">The child member to be added to the collection of member children.</param>
        protected static void AddMember(Member parentMember, IMember member)
        {
            if (parentMember == null)
            {
                throw new ArgumentNullException("parentMember");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            // Member.AddMember is used rather than adding to the collection directly, so the
            // member keeps its own tree bookkeeping.
            parentMember.AddMember(member);
        }

        /// <summary>
        /// Removes a member from a parent member in the cube dimension.
        /// </summary>
        /// <param name="parentMember">The member from which the child member will be removed. </param>
        /// <param name="member">The child member to be removed from the collection of member children.</param>
        protected static void RemoveMember(Member parentMember, IMember member)
        {
            if (parentMember == null)
            {
                throw new ArgumentNullException("parentMember");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            parentMember.RemoveMember(member);
        }

        /// <summary>
        /// Removes a member from a parent level in the dimension hierarchy.
        /// </summary>
        /// <param name="parentLevel">The parent level from which the member will be added/removed. </param>
        /// <param name="member">The child member to be removed from the collection of member children.</param>
        protected static void RemoveMember(Level parentLevel, IMember member)
        {
            if (parentLevel == null)
            {
                throw new ArgumentNullException("parentLevel");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            parentLevel.MembersCollection.Remove(member);
        }

        /// <summary>
        /// Removes a member from a filter view model.
        /// </summary>
        /// <param name="filterViewModel">The filter view model from which the member will be added/removed. </param>
        /// <param name="filterMember">The child member to be removed from the collection of member children.</param>
        protected internal static void RemoveFilterMember(FilterViewModelBase filterViewModel, IFilterMember filterMember)
        {
            if (filterViewModel == null)
            {
                throw new ArgumentNullException("filterViewModel");
            }
            if (filterMember == null)
            {
                throw new ArgumentNullException("filterMember");
            }
            filterViewModel.FilterMembersCollection.Remove(filterMember);
        }

        /// <summary>
        /// Adds a member to a filter view model.
        /// </summary>
        /// <param name="filterViewModel">The filter view model to which the member will be added. </param>
        /// <param name="filterMember">The child member to be added to the collection of member children.</param>
        protected internal static void AddFilterMember(FilterViewModelBase filterViewModel, IFilterMember filterMember)
        {
            if (filterViewModel == null)
            {
                throw new ArgumentNullException("filterViewModel");
            }
            if (filterMember == null)
            {
                throw new ArgumentNullException("filterMember");
            }
            // The member is appended with no duplicate check. Calling this twice adds the member
            // twice.
            filterViewModel.FilterMembersCollection.Add(filterMember);
        }

        /// <summary>
        /// Adds the measure to the collection of measures in the cube. 
        /// </summary>
        /// <param name="cube">The cube with the MeasuresCollection.</param>
        /// <param name="measure">The measure to be added to the collection of measures.</param>
        protected static void AddMeasure(Cube cube, IMeasure measure)
        {
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }
            if (measure == null)
            {
                throw new ArgumentNullException("measure");
            }

            cube.MeasuresCollection.Add(measure);
        }

        /// <summary>
        /// Adds the hierarchy to the collection of hierarchies in the dimension. 
        /// </summary>
        /// <param name="dimension">The dimension with the HierarchiesCollection.</param>
        /// <param name="hierarchy">The hierarchy to be added to the collection of hierarchies.</param>
        protected static void AddHierarchy(Dimension dimension, IHierarchy hierarchy)
        {
            if (dimension == null)
            {
                throw new ArgumentNullException("dimension");
            }
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            // The hierarchy must already name this dimension as its parent, since this method only
            // links the collection side. A mismatch throws a plain Exception, which cannot be
            // caught by a narrower type.
            if (dimension != hierarchy.ParentDimension)
            {
                throw new System.Exception();   // data provider error
            }
            dimension.HierarchiesCollection.Add(hierarchy);
        }

        /// <summary>
        /// Removes the hierarchy from the collection of hierarchies in the dimension. 
        /// </summary>
        /// <param name="dimension">The dimension with the HierarchiesCollection.</param>
        /// <param name="hierarchy">The hierarchy to be removed from the collection of hierarchies.</param>
        protected static void RemoveHierarchy(Dimension dimension, IHierarchy hierarchy)
        {
            if (dimension == null)
            {
                throw new ArgumentNullException("dimension");
            }
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            // Removal applies the same parent check, so a hierarchy can only be removed through
            // the dimension it belongs to.
            if (dimension != hierarchy.ParentDimension)
            {
                throw new System.Exception();   // data provider error
            }
            dimension.HierarchiesCollection.Remove(hierarchy);
        }

        /// <summary>
        /// Adds the level to the collection of levels in the hierarchy. 
        /// </summary>
        /// <param name="hierarchy">The hierarchy with the LevelsCollection.</param>
        /// <param name="level">The level to be added to the collection of levels.</param>
        protected static void AddLevel(Hierarchy hierarchy, ILevel level)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            // The level's ParentHierarchy must already be this hierarchy. Otherwise a plain
            // Exception is thrown and the collection is left unchanged.
            if (level.ParentHierarchy != hierarchy)
            {
                throw new System.Exception();   // data provider error
            }
            hierarchy.LevelsCollection.Add(level);
        }

        /// <summary>
        /// Removes the level from the collection of levels in the hierarchy. 
        /// </summary>
        /// <param name="hierarchy">The hierarchy with the LevelsCollection.</param>
        /// <param name="level">The level to be removed from the collection of levels.</param>
        protected static void RemoveLevel(Hierarchy hierarchy, ILevel level)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            // Removal applies the same parent check as AddLevel before it touches the collection.
            if (level.ParentHierarchy != hierarchy)
            {
                throw new System.Exception();   // data provider error
            }
            hierarchy.LevelsCollection.Remove(level);
        }

        /// <summary>
        /// Adds a member to the collection of level members.
        /// </summary>
        /// <param name="level">The level with the MembersCollection. </param>
        /// <param name="member">The member to be added to the collection of members.</param>
        protected static void AddMember(Level level, IMember member)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            // Level.AddMember is used for the same reason as the member overload above.
            level.AddMember(member);
        }

        /// <summary>
        /// Clears child members of level members.
        /// </summary>
        /// <param name="level">The level with the MembersCollection. </param>
        protected static void ClearMemberChildren(Level level)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }

            // Here the collection is cleared in one step. The member overload below instead
            // removes each child through RemoveMember.
            level.MembersCollection.Clear();
        }

        /// <summary>
        /// Clears child members of a member.
        /// </summary>
        /// <param name="parentMember">The member with the MembersCollection. </param>
        protected static void ClearMemberChildren(Member parentMember)
        {
            if (parentMember == null)
            {
                throw new ArgumentNullException("parentMember");
            }

            // cannot clear the MembersCollection directly since to respect tree structure must call RemoveMember for each
            // member removed, so the members are removed from the parent one by one
            int count = parentMember.MembersCollection.Count;
            // The loop runs backward because RemoveMember takes each child out of
            // MembersCollection, so indices above i stay valid. With three children it removes
            // index 2, then 1, then 0. A forward loop would skip every other child.
            for (int i = count - 1; i >= 0; i--)
            {
                IMember m = parentMember.MembersCollection[i];
                parentMember.RemoveMember(m);
            }
        }

        #region Private Methods

        /// <summary>
        /// Called when a LoadSchema method call completed.
        /// </summary>
        protected void OnLoadSchemaCompleted(LoadSchemaCompletedEventArgs args)
        {
            // Handlers run synchronously on whichever thread the derived provider calls this from.
            // An event with no subscribers is simply skipped.
            if (LoadSchemaCompleted != null)
            {
                LoadSchemaCompleted(this, args);
            }
        }

        /// <summary>
        /// Called when a LoadCubes method call completed.
        /// </summary>
        protected void OnLoadCubesCompleted(LoadCubesCompletedEventArgs args)
        {
            if (LoadCubesCompleted != null)
            {
                LoadCubesCompleted(this, args);
            }
        }

        /// <summary>
        /// Called when a LoadMeasureGroupDimensions method call completed.
        /// </summary>
        protected void OnLoadMeasureGroupDimensionsCompleted(AsyncCompletedEventArgs args)
        {
            ((Cube)args.UserState).MeasureGroupDimensionsLoaded = true;

            // The loaded flag above is set before any handler runs, so handlers already see the
            // cube as loaded. UserState must be the Cube. Any other object causes an
            // InvalidCastException, and null causes a NullReferenceException before the event is
            // raised.
            if (LoadMeasureGroupDimensionsCompleted != null)
            {
                LoadMeasureGroupDimensionsCompleted(this, args);
            }
        }
        
        /// <summary>
        /// Called when a LoadMeasureGroups method call completed.
        /// </summary>
        protected void OnLoadMeasureGroupsCompleted(AsyncCompletedEventArgs args)
        {
            ((Cube)args.UserState).MeasureGroupsLoaded = true;

            // The MeasureGroupsLoaded flag is set before handlers run. UserState must be the Cube
            // for the cast above to succeed.
            if (LoadMeasureGroupsCompleted != null)
            {
                LoadMeasureGroupsCompleted(this, args);
            }
        }

        protected void OnLoadKpisCompleted(AsyncCompletedEventArgs args)
        {
            if (LoadKpisCompleted != null)
            {
                LoadKpisCompleted(this, args);
            }
        }

        protected static void AddKpi(Cube cube, Kpi kpi)
        {
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }
            if (kpi == null)
            {
                throw new ArgumentNullException("kpi");
            }

            cube.KpisCollection.Add(kpi);
        }

        /// <summary>
        /// Called when a LoadMeasures method call completed.
        /// </summary>
        protected void OnLoadMeasuresCompleted(AsyncCompletedEventArgs args)
        {
            ((Cube)args.UserState).MeasuresLoaded = true;

            // The MeasuresLoaded flag is set before handlers run. UserState must be the Cube for
            // the cast above to succeed.
            if (LoadMeasuresCompleted != null)
            {
                LoadMeasuresCompleted(this, args);
            }
        }

        /// <summary>
        /// Called when a LoadDimensions method call completed.
        /// </summary>
        protected void OnLoadDimensionsCompleted(AsyncCompletedEventArgs args)
        {
            ((Cube)args.UserState).DimensionsLoaded = true;

            // The DimensionsLoaded flag is set before handlers run. UserState must be the Cube for
            // the cast above to succeed.
            if (LoadDimensionsCompleted != null)
            {
                LoadDimensionsCompleted(this, args);
            }
        }

        /// <summary>
        /// Called when a LoadMembers method call completed.
        /// </summary>
        protected void OnLoadMembersCompleted(AsyncCompletedEventArgs args)
        {
            // Unlike the other completion methods, this one sets no loaded flag, so UserState is
            // not required to be a Cube.
            if (LoadMembersCompleted != null)
            {
                LoadMembersCompleted(this, args);
            }
        }

        #endregion //Private Methods
    }
}
