/*
 * Supplies design-time metadata for two rich-text document adapter types and builds the toolbox
 * browsability attribute. AddCustomAttributes receives an AttributeTableBuilder and gives
 * DesignMetadataHelper.AddCallback a full type name and a callback for each adapter.
 * ConstructToolboxBrowsableAttribute picks a ToolboxBrowsableAttribute from the host and
 * visibility flags.
 */
using System;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.PropertyEditing;


namespace Synetors.Documents.RichTextDocumentDesign
{
    partial class MetadataStore: IProvideAttributeTable
    {
        #region Methods

        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            #region RichTextDocument

            // BinaryDocumentAdapter
            DesignMetadataHelper.AddCallback( builder, "Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter",
                b =>
                {
                    // The same two calls are made for the plain-text adapter below, so a change
                    // here likely belongs there too.
                    DesignTimeHelper.HideInheritedUIProperties(b, false);

                    DesignTimeHelper.HideProperty(b, "Style");

                });


            // PlainTextDocumentAdapter
            DesignMetadataHelper.AddCallback(builder, "Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter",
                 b =>
                 {
                     DesignTimeHelper.HideInheritedUIProperties(b, false);

                     DesignTimeHelper.HideProperty(b, "Style");


                 });

            #endregion // RichTextDocument
        }
        #region Custom Attributes



        /// <summary>
        /// When the host is not VS, only shouldAddIfNotVS matters; for example, isVS false and
        /// hideFromToolbox true still yield Yes if shouldAddIfNotVS is true.
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            Attribute attrib = null;
            object toolboxFilteringBehavior = null;

            // The behavior-based constructor is used only when both the host is VS and the
            // behavior is supported; otherwise the plain Yes/No instances are used.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // Hiding with manual adding allowed takes precedence over plain hiding.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    toolboxFilteringBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);

                }
                else if (hideFromToolbox)
                {
                    toolboxFilteringBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);

                }
                else
                {
                    toolboxFilteringBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }


                if (toolboxFilteringBehavior != null)
                {
                    // Reflection passes the boxed enum value to the ToolboxBrowsableAttribute
                    // constructor that accepts it.
                    attrib = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), toolboxFilteringBehavior);
                }

            }
            else if (isVS)
            {
                // VS without behavior support: hideFromToolbox true gives No, false gives Yes.
                attrib = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                attrib = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            return attrib;
        }


        #endregion //Custom attributes


        #endregion // Methods
    }

}
