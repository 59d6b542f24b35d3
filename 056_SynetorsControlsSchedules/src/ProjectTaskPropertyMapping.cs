using System.Runtime;

namespace Synetors.Controls.Schedules
{
	/// <summary>
	/// Describes the property from <see cref="XamGanttView.Tasks"/> which is mapped to a property of the data item 
	/// used to provide the underlying <see cref="XamGanttView.Tasks"/>.
	/// </summary>
	/// <seealso cref="ProjectTaskPropertyMappingCollection"/>
	public class ProjectTaskPropertyMapping : PropertyMappingBase<ProjectTaskProperty>
	{
		/// <summary>
		/// Gets/sets the task property to which the mapping applies.
		/// </summary>
		public ProjectTaskProperty TaskProperty
		{
			get
			{
				// Only a typed alias over the base ScheduleProperty, so reading and writing it
				// shares one field and one change notification with the base class.
				return this.ScheduleProperty;
			}
			set
			{
				this.ScheduleProperty = value;
			}
		}
	}


    /// <summary>
    /// Defines a collection of <see cref="ProjectTaskPropertyMapping"/> instances.
    /// </summary>
    public class ProjectTaskPropertyMappingCollection : PropertyMappingCollection<ProjectTaskProperty, ProjectTaskPropertyMapping>
    {
        /// <summary>
        /// Adds a mapping.
        /// </summary>
        /// <param name="projectTaskProperty"></param>
        /// <param name="dataObjectProperty"></param>
        public void Add( ProjectTaskProperty projectTaskProperty, string dataObjectProperty )
        {
            // Builds the mapping through the collection's own factory so the new item is of the
            // collection's mapping type, then adds it like any other mapping.
            this.Add( this.CreateNew( projectTaskProperty, dataObjectProperty ) );
        }
    }

}
