/*
 * Supplies the editor for properties whose PropertyKind is ExpandableObject by hosting a
 * PropertyGridExpandableObjectEditorControl built from the property item.
 */
using System.Windows.Controls;
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	internal class PropertyGridExpandableObjectEditor : PropertyGridTypeEditorBase
	{
		#region Constructors

		internal PropertyGridExpandableObjectEditor()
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
            if (propertyItem.PropertyKind == PropertyKindEnum.ExpandableObject)
            {
                // For any other PropertyKind this method creates no control.
                PropertyGridExpandableObjectEditorControl ctrl = new PropertyGridExpandableObjectEditorControl(propertyItem);
                this.EditorElement = ctrl;
                #region Good Code
                // Enabled regardless of IsReadOnly, unlike the value editors, and no value binding
                // source or commit flags are set here.
                ctrl.IsEnabled = true;
                #endregion //Good Code
            }
		}

		#endregion //Initialize

		#endregion //Base class overrides
	}
}
