using System.Runtime;

namespace Synetors.Controls.Schedules
{
	/// <summary>
	/// Defines a collection of <see cref="ProjectCalendarPropertyMapping"/> instances.
	/// </summary>
	public class ProjectCalendarPropertyMappingCollection : PropertyMappingCollection<ProjectCalendarProperty, ProjectCalendarPropertyMapping>
	{
		/// <summary>
		/// Adds a mapping.
		/// </summary>
		/// <param name="projectCalendarProperty"></param>
		/// <param name="dataObjectProperty"></param>
		public void Add( ProjectCalendarProperty projectCalendarProperty, string dataObjectProperty )
		{
			// Builds the mapping through the collection's own factory so the new item is of the
			// collection's mapping type, then adds it like any other mapping.
			this.Add( this.CreateNew( projectCalendarProperty, dataObjectProperty ) );
		}
	}
}
