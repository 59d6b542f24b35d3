using Microsoft.Windows.Design.Metadata;

using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;
using System.ComponentModel.Design;
using Microsoft.Windows.Design;

namespace Synetors.Controls.Schedules.XamGanttDesign
{
	/// <summary>
	/// Default initializer for XamGantt
	/// </summary>
	public class DefaultInitializerProjectControlBase : DefaultInitializer
	{
		/// <summary>
		/// Initializes default properties.
		/// </summary>
		/// <param name="item">The item for which to initialize default properties.</param>
		public override void InitializeDefaults(ModelItem item)
		{
			// Items without an editing context are left unchanged, because the model factory needs
			// a context to create the project item.
			if (item.Context != null)
			{
				InitializeDefaults(item, item.Context);
			}
		}

		/// <summary>
		/// Initializes default properties.
		/// </summary>
		/// <param name="item">The item for which to initialize default properties.</param>
		/// <param name="context">The owning context.</param>
		public override void InitializeDefaults(ModelItem item, EditingContext context)
		{
			// Creating the project through the model factory keeps it in the designer's model, so
			// it can be edited and written to XAML like any other value.
			var overriddenTimescaleProperty = ModelFactory.CreateItem(context, new Project());
			item.Properties["Project"].SetValue(overriddenTimescaleProperty);
		}
	}
}
