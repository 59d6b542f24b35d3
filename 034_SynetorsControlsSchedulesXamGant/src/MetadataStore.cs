/*
 * Shapes how the designer presents the schedule and Gantt types. Types are named by full string
 * and resolved through DesignMetadataHelper. Callbacks registered against those names hide
 * inherited and common UI properties, attach ExpandableObjectConverter and new-item type lists to
 * object-valued properties, and add a default-initializer feature to ProjectControlBase. The
 * settings types get a converter directly. A separate helper chooses a toolbox-visibility
 * attribute from host capabilities and flags.
 */
#pragma warning disable 1591 

using System;
using System.ComponentModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Synetors.Controls.Schedules;

namespace Synetors.Controls.Schedules.XamGanttDesign
{
	/// <summary>
	/// Metadata class meant to tweak the Designer behavior for XamGantt.
	/// </summary>
    internal partial class MetadataStore : IProvideAttributeTable
    {
        #region Internal Methods

        /// <summary>
        /// Resolves each full type name in the main assembly, keeping the input order, and wraps
        /// the resulting types in one NewItemTypesAttribute for the property editor.
        /// </summary>
        internal static NewItemTypesAttribute CreateNewItemTypes(params string[] controlTypes)
        {
            Type[] myTypes = new Type[controlTypes.Length];

            for (int i = 0; i < myTypes.Length; i++)
            {
                // Assembly.GetType(string) returns null rather than throwing when a name is not
                // found, so a misspelled name leaves a null slot in the array.
                myTypes[i] = DesignMetadataHelper.MainAssembly.GetType(controlTypes[i]);
            }
            return new NewItemTypesAttribute(myTypes);
        }



        #endregion

        #region Private Methods

        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // Project and ProjectViewProviderBase get the same treatment: inherited UI properties
            // are hidden, and DataContext and Style are also removed from the property grid.
            DesignMetadataHelper.AddCallback(builder, "Synetors.Controls.Schedules.Project", b =>
                {
                    DesignTimeHelper.HideInheritedUIProperties(b, false);
                    DesignTimeHelper.HideProperty(b, "DataContext");
                    DesignTimeHelper.HideProperty(b, "Style");
                });

            DesignMetadataHelper.AddCallback(builder, "Synetors.Controls.Schedules.ProjectViewProviderBase", b =>
                {
                    DesignTimeHelper.HideInheritedUIProperties(b, false);
                    DesignTimeHelper.HideProperty(b, "DataContext");
                    DesignTimeHelper.HideProperty(b, "Style");
                });

            // For XamGantt, the Project and ViewProvider properties are made expandable in place.
            // Each is offered its own declared type as the type to create new items of.
            DesignMetadataHelper.AddCallback(builder, "Synetors.Controls.Schedules.XamGantt", (b =>
            {
                var newItemType = CreateNewItemTypes("Synetors.Controls.Schedules.Project");
                if (null != newItemType)
                {
                    b.AddCustomAttributes("Project", newItemType, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                }
                newItemType = CreateNewItemTypes("Synetors.Controls.Schedules.ProjectViewProviderBase");
                if (null != newItemType)
                {
                    b.AddCustomAttributes("ViewProvider", newItemType, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                }
            }));
            // Attaches DefaultInitializerProjectControlBase as a feature, so the designer can run
            // it when a control deriving from this base is created.
            DesignMetadataHelper.AddCallback(builder,
                "Synetors.Controls.Schedules.ProjectControlBase",
                (b => b.AddCustomAttributes(new FeatureAttribute(typeof(DefaultInitializerProjectControlBase)))));

            DesignMetadataHelper.AddCallback(builder, "Synetors.Controls.Schedules.ProjectViewSettings", (b =>
            {
                var newItemType = CreateNewItemTypes("Synetors.Controls.Schedules.TimescaleBase");
                if (null != newItemType)
                {
                    b.AddCustomAttributes("Timescale", newItemType, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                }
            }));

            // One converter instance is shared by all three settings types, making each of them
            // expandable wherever it appears as a property value.
            TypeConverterAttribute converterAttr = new TypeConverterAttribute(typeof(ExpandableObjectConverter));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Schedules.ProjectSettings", converterAttr);
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Schedules.ProjectViewSettings", converterAttr);
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Schedules.ProjectColumnSettings", converterAttr);


        } // AddCustomAttributes

        #endregion Private Methods

        #region ConstructToolboxBrowsableAttribute

        /// <summary>
        /// Chooses the attribute in three tiers. First, a Visual Studio host that supports the
        /// behavior enum gets that enum. Second, any other Visual Studio host gets plain Yes or No
        /// from hideFromToolbox. Third, a non-Visual Studio host gets Yes or No from
        /// shouldAddIfNotVS alone, ignoring the hide flags. For example, isVS true, support false
        /// and hide true gives No.
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            Attribute result = null;
            object resultValue = null;
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // Hidden but manually addable takes priority, so hide true with manual true picks
                // CanBeAdded, hide true alone picks Disabled, and otherwise AddedByDefault.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    resultValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    resultValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    resultValue = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }

                if (null != resultValue)
                {
                    // The attribute is built by reflection around the boxed enum value, so the
                    // behavior constructor is bound at run time rather than at compile time.
                    result = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), new Object[] { resultValue });
                }
            }
            else if (isVS)
            {
                result = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                result = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            return result;
        }

        #endregion ConstructToolboxBrowsableAttribute  
    }
}


#pragma warning restore 1591 
