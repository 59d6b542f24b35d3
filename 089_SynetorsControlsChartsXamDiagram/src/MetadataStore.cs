/*
 * Supplies design-time metadata for the XamDiagram control. AddCustomAttributes tells the designer
 * which item types it may create in two collection properties. ConstructToolboxBrowsableAttribute
 * picks a toolbox visibility attribute from host flags. It builds the attribute by reflection from
 * a behavior enum value when the host supports that, and otherwise falls back to the fixed Yes and
 * No attributes.
 */
using System;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Synetors.Controls.Charts.XamDiagramDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {
        #region Private members

        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            builder.AddCustomAttributes(typeof(XamDiagram), "ConnectionDefinitions", new NewItemTypesAttribute(typeof(ConnectionDefinition), typeof(ConnectionSourceDefinition)));
            builder.AddCustomAttributes(typeof(XamDiagram), "Items", new NewItemTypesAttribute(typeof(DiagramNode), typeof(DiagramConnection)));
        }

        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            Attribute result = null;

            object enumValue = null;

            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // The combined case is tested first, since hideFromToolbox alone would also match
                // it; hiding plus manual adding gives CanBeAdded.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }

                else if (hideFromToolbox)
                {
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }

                else
                {
                    enumValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }


                if (enumValue != null)
                {
                    // The attribute is built through Activator with the boxed enum value, so the
                    // code never calls a constructor typed on that enum directly.
                    result = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), new object[] { enumValue });
                }

            }
            else if (isVS)
            {
                result = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Outside Visual Studio, hideFromToolbox is ignored and only shouldAddIfNotVS
                // decides.
                result = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            return result;
        }

        #endregion
    }
}
