using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Used only for properties of kind List; for any other kind no editor element is created.
	/// </summary>
	internal class PropertyGridListEditor : PropertyGridTypeEditorBase
	{
		#region Constructors

		internal PropertyGridListEditor()
		{
		}

		#endregion //Constructors

		#region Base class overrides

		#region Dispose

		public override void Dispose()
		{
			base.Dispose();
		}

		#endregion //Dispose

		#region Initialize

		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			#region Base
			base.Initialize(propertyItem);
			#endregion //Base

			// Just create the specific type editor we support
			if (propertyItem.PropertyKind == PropertyKindEnum.List)
			{
				PropertyGridListEditorControl ctrl = new PropertyGridListEditorControl(propertyItem);
				this.EditorElement = ctrl;
				#region Good Code
				// The list control stays enabled regardless of IsReadOnly, so read-only items can
				// still be browsed.
				ctrl.IsEnabled = true;
				#endregion //Good Code
			}
		}

		#endregion //Initialize

		#endregion //Base class overrides
	}
}
