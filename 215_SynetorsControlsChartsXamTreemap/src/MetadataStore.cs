/*
 * Supplies the designer with an attribute table for the treemap control library. The
 * AttributeTable getter builds a fresh AttributeTableBuilder on each access and registers, for
 * each listed type by full type name, a toolbox visibility attribute, toolbox categories,
 * descriptions, display names and property-grid categories. It then adds the NewItemTypes list for
 * XamTreemap.ValueMappers and returns the finished table. Toolbox visibility for every registered
 * class comes from ConstructToolboxBrowsableAttribute, which chooses between the plain Yes/No
 * attributes and a reflected behavior enum. That choice depends on whether the host process is
 * devenv.exe and whether the design assembly exports a ToolboxBrowsableBehavior type. Description
 * text and category names are looked up through SR.GetString, while display names are the literal
 * property names.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;

namespace Synetors.Controls.Charts.XamTreemapDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, the contract through which the designer framework asks
    /// for metadata. The class keeps no instance state, so each read of AttributeTable rebuilds the
    /// whole table from scratch.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        #region Members

        /// <summary>
        /// Underlying numbers handed to Enum.ToObject to produce ToolboxBrowsableBehavior members
        /// by value, because that enum type is only known through reflection at run time. This one
        /// is used when hideFromToolbox is false. Enum.ToObject does not check that a number is a
        /// declared member, so the names here are the only link between each number and the member
        /// it is meant to produce.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        /// <summary>
        /// Used only when a type is both hidden and marked as addable to the toolbox by hand; that
        /// branch is tested before the plain hidden case.
        /// </summary>
        private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        /// <summary>
        /// Used when a type is hidden and not marked as manually addable. This applies to every
        /// class below registered with hideFromToolbox set to true, when running under devenv.exe
        /// with the enum available.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_Disabled = 2;

        /// <summary>
        /// Searched in the assembly that defines ToolboxBrowsableAttribute, taking the first
        /// exported type whose simple Name equals ToolboxBrowsableBehavior. It stays null when that
        /// assembly exports no such type, and the getter turns null into
        /// supportsToolboxBrowsableBehavior = false. That keeps every Enum.ToObject call on a
        /// non-null type. As a static initializer it runs once, when the class is first used.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute)
            .Assembly
            .GetExportedTypes()
            .FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

        #endregion // Members

        #region Methods

        /// <summary>
        /// Chooses the toolbox visibility attribute for one type from three cases. Inside
        /// devenv.exe with the behavior enum available, it builds the attribute from an enum value.
        /// Inside devenv.exe without the enum, it returns No or Yes from hideFromToolbox alone. In
        /// any other host it returns Yes or No from shouldAddIfNotVS alone.
        /// couldBeAddedToToolboxManually matters only in the first case. Example: hide=true,
        /// manual=false, shouldAdd=false gives enum value 2, then No, then No.
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            // Returned as is to the getter, which passes it straight into
            // DesignMetadataHelper.AddCustomAttributes together with any category attribute for
            // the type.
            Attribute toolboxBrowsableAttribute = null;
            // Boxed enum value produced by Enum.ToObject; held as object because the enum type is
            // not available at compile time.
            object toolboxBrowsableAttributeSettings = null;
            // Both conditions are required. The enum type must exist before it can be passed to
            // Enum.ToObject, and the behavior-based attribute is only used when the host process
            // is devenv.exe.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // Order of the tests matters. Hide-and-manual is checked before hide alone, so a
                // hidden type that is also manually addable gets value 1 rather than 2. A type
                // that is not hidden gets 0 whatever the manual flag says.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    // Converts the byte to a member of the reflected enum type; the resulting
                    // object's type is the reflected enum, which is what the attribute constructor
                    // below expects.
                    toolboxBrowsableAttributeSettings = Enum.ToObject(ToolboxBrowsableBehaviorType, MetadataStore._toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    // Reached for hidden types that are not manually addable, for example the
                    // EventArgs, mapper, binder, collection and automation peer classes registered
                    // in the getter.
                    toolboxBrowsableAttributeSettings = Enum.ToObject(ToolboxBrowsableBehaviorType, MetadataStore._toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    // Reached only when hideFromToolbox is false; among the classes registered in
                    // the getter, that is XamTreemap alone.
                    toolboxBrowsableAttributeSettings = Enum.ToObject(ToolboxBrowsableBehaviorType, MetadataStore._toolBoxBrowsableBehaviur_AddedByDefault);
                }

                if (toolboxBrowsableAttributeSettings != null)
                {
                    // Creates the attribute through Activator.CreateInstance with the enum value
                    // as the single constructor argument, so the overload taking the behavior enum
                    // is chosen at run time. If ToolboxBrowsableAttribute has no constructor
                    // accepting that argument, CreateInstance throws MissingMethodException and
                    // the whole table build stops.
                    toolboxBrowsableAttribute = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), new object[] { toolboxBrowsableAttributeSettings });
                }
            }
            else if (isVS)
            {
                // Host is devenv.exe but the behavior enum was not found. The method falls back to
                // the shared Yes/No instances, so couldBeAddedToToolboxManually has no effect
                // here.
                toolboxBrowsableAttribute = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Any other host process. Visibility depends only on shouldAddIfNotVS, which the
                // getter derives from whether a toolbox category resource string is non-empty, and
                // hideFromToolbox is ignored. A type hidden under devenv.exe can therefore get Yes
                // elsewhere, as TreemapNode and NodesPanel do when their asset library string is
                // set.
                toolboxBrowsableAttribute = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            return toolboxBrowsableAttribute;
        }

        #endregion // Methods

        #region Properties

        #region AttributeTable

        /// <summary>
        /// Read by the designer through IProvideAttributeTable. Every access repeats the host
        /// check, all the registrations and the final CreateTable call, so two reads produce two
        /// separate tables built from the same data.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // Compares the main module's file name with devenv.exe using String.Equals, which
                // is ordinal and case-sensitive. A module name that differs only in letter case
                // therefore counts as another host and takes the non-VS branch of
                // ConstructToolboxBrowsableAttribute.
                bool currentProcessIsVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Derived from the static reflection lookup. False sends
                // ConstructToolboxBrowsableAttribute to the plain Yes/No attributes instead of the
                // behavior enum.
                bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;

                // Collects every registration in this getter. AddCustomAttributes at the end adds
                // to the same builder before CreateTable turns it into the returned table.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                #region Class: XamTreemap

                // The compile-time typeof reference is used to reach the control assembly, held in
                // asm. Each class block below then looks up its type in that assembly by full
                // name.
                Type type = typeof(Synetors.Controls.Charts.XamTreemap);
                System.Reflection.Assembly asm = type.Assembly;
                // Reused by every class block below. Each block overwrites it before passing it
                // on, so no visibility value carries over from one class to the next.
                Attribute toolboxBrowsableAttribute = null;

                Utility.SendWebRequest(new RequestData(asm, "Read attributes"));

                // Assembly.GetType(string) returns null rather than throwing when no type has that
                // full name. Here the result is passed to Utility.AddTelemetryAttributes after the
                // class attributes are registered.
                type = asm.GetType("Synetors.Controls.Charts.XamTreemap");

                // XamTreemap is the only class registered with hideFromToolbox false. Under
                // devenv.exe with the behavior enum, it gets value 0. Under devenv.exe without the
                // enum, it gets Yes. Elsewhere it gets Yes if the XamTreemapAssetLibrary resource
                // string is non-empty, and No if that string is null or empty.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(SR.GetString("XamTreemapAssetLibrary")));

                // The class-level overload takes the full type name and the class attributes. The
                // ToolboxCategoryAttribute uses the same resource string that decided
                // shouldAddIfNotVS, so the toolbox category and the non-VS visibility both follow
                // one value.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         toolboxBrowsableAttribute,
                                                         new ToolboxCategoryAttribute(SR.GetString("XamTreemapAssetLibrary")));

                Utility.AddTelemetryAttributes(builder, type);

                #region Property: NodeBinders

                // Each XamTreemap property uses the same pattern. The description comes from the
                // resource key XamTreemap_<name>_Property, the display name is the literal
                // property name, and the category is built from the XamTreemap_Properties resource
                // string paired with the owning type's full name. All XamTreemap properties
                // therefore receive identical category arguments.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "NodeBinders",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_NodeBinders_Property")),
                                                         new DisplayNameAttribute("NodeBinders"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: NodeBinders

                #region Property: ValueMappers

                // ValueMappers gets its NewItemTypesAttribute separately, in AddCustomAttributes
                // at the end of the getter. This call adds only the description, display name and
                // category.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ValueMappers",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ValueMappers_Property")),
                                                         new DisplayNameAttribute("ValueMappers"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ValueMappers

                #region Property: LayoutType

                // Registered with the same three attributes. No type converter or editor attribute
                // is attached to LayoutType in this table.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "LayoutType",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_LayoutType_Property")),
                                                         new DisplayNameAttribute("LayoutType"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: LayoutType

                #region Property: LayoutOrientation

                // Shares the XamTreemap_Properties category arguments with LayoutType and the
                // other XamTreemap properties.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "LayoutOrientation",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_LayoutOrientation_Property")),
                                                         new DisplayNameAttribute("LayoutOrientation"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: LayoutOrientation

                #region Property: ShowingDepth

                // ShowingDepth and ActualShowingDepth, registered further down, are separate
                // entries with separate resource keys, so changing one registration leaves the
                // other as it is.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ShowingDepth",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ShowingDepth_Property")),
                                                         new DisplayNameAttribute("ShowingDepth"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ShowingDepth

                #region Property: ItemMinSize

                // The description key is built as a literal of the form
                // <Class>_<Property>_Property. Renaming a property here means the matching
                // resource entry must carry the new key for SR.GetString to find the text.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ItemMinSize",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ItemMinSize_Property")),
                                                         new DisplayNameAttribute("ItemMinSize"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ItemMinSize

                #region Property: ItemsSource

                // ItemsSource receives only the standard three attributes; unlike ItemsSourceRoot
                // below, it gets no TypeConverterAttribute.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ItemsSource",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ItemsSource_Property")),
                                                         new DisplayNameAttribute("ItemsSource"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ItemsSource

                #region Property: ItemsSourceRoot

                // This is the only registration in the table that adds a TypeConverterAttribute.
                // StringConverter makes the property grid convert ItemsSourceRoot to and from
                // plain text.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ItemsSourceRoot",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ItemsSourceRoot_Property")),
                                                         new DisplayNameAttribute("ItemsSourceRoot"),
                                                         new TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ItemsSourceRoot

                #region Property: ActualShowingDepth

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ActualShowingDepth",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ActualShowingDepth_Property")),
                                                         new DisplayNameAttribute("ActualShowingDepth"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ActualShowingDepth

                #region Property: DefaultStyle

                // DefaultStyle and ToolTipStyle both get the standard description, display name
                // and category, with no editor or converter attribute added here.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "DefaultStyle",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_DefaultStyle_Property")),
                                                         new DisplayNameAttribute("DefaultStyle"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: DefaultStyle

                #region Property: CustomValueMappers

                // CustomValueMappers is registered separately from ValueMappers and does not
                // receive the NewItemTypesAttribute added at the end of the getter.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "CustomValueMappers",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_CustomValueMappers_Property")),
                                                         new DisplayNameAttribute("CustomValueMappers"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: CustomValueMappers

                #region Property: ToolTipStyle

                // This is the last XamTreemap property. Later classes register properties without
                // category attributes, except XamTreemapAutomationPeer.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.XamTreemap",
                                                         "ToolTipStyle",
                                                         new DescriptionAttribute(SR.GetString("XamTreemap_ToolTipStyle_Property")),
                                                         new DisplayNameAttribute("ToolTipStyle"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemap_Properties"), "Synetors.Controls.Charts.XamTreemap"));

                #endregion // Property: ToolTipStyle

                #endregion // Class: XamTreemap

                #region Class: TreemapNodeClickEventArgs

                type = asm.GetType("Synetors.Controls.Charts.TreemapNodeClickEventArgs");

                // Event argument classes pass hideFromToolbox true, manual false, and
                // string.IsNullOrEmpty("") negated, which is false. Under devenv.exe with the enum
                // this gives value 2; in both other cases it gives No.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                // Class-level registration carries only the visibility attribute. Unlike
                // XamTreemap, TreemapNode and NodesPanel, no ToolboxCategoryAttribute is added.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeClickEventArgs",
                                                         toolboxBrowsableAttribute);

                #region Property: Node

                // Properties of this and the other EventArgs classes get a description and a
                // display name, but no category attribute from this table.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeClickEventArgs",
                                                         "Node",
                                                         new DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_Node_Property")),
                                                         new DisplayNameAttribute("Node"));

                #endregion // Property: Node

                #region Property: MouseEventArgs

                // Resource keys are prefixed with the owning class name. Node and MouseEventArgs
                // on the click, mouse and mouse-wheel EventArgs classes therefore each read their
                // own resource strings.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeClickEventArgs",
                                                         "MouseEventArgs",
                                                         new DescriptionAttribute(SR.GetString("TreemapNodeClickEventArgs_MouseEventArgs_Property")),
                                                         new DisplayNameAttribute("MouseEventArgs"));

                #endregion // Property: MouseEventArgs

                #endregion // Class: TreemapNodeClickEventArgs

                #region Class: ValueMapper

                type = asm.GetType("Synetors.Controls.Charts.ValueMapper");

                // Same arguments as the EventArgs blocks, so ValueMapper gets value 2 or No under
                // devenv.exe and No in any other host, because its non-VS flag comes from an empty
                // literal.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapper",
                                                         toolboxBrowsableAttribute);

                #region Property: TargetName

                // ValueMapper's own properties are registered here by name on ValueMapper.
                // GroupValueMapper, RangeMapper and the other mapper classes have their own blocks
                // with their own property names.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapper",
                                                         "TargetName",
                                                         new DescriptionAttribute(SR.GetString("ValueMapper_TargetName_Property")),
                                                         new DisplayNameAttribute("TargetName"));

                #endregion // Property: TargetName

                #region Property: TargetProperty

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapper",
                                                         "TargetProperty",
                                                         new DescriptionAttribute(SR.GetString("ValueMapper_TargetProperty_Property")),
                                                         new DisplayNameAttribute("TargetProperty"));

                #endregion // Property: TargetProperty

                #region Property: ValueTypeName

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapper",
                                                         "ValueTypeName",
                                                         new DescriptionAttribute(SR.GetString("ValueMapper_ValueTypeName_Property")),
                                                         new DisplayNameAttribute("ValueTypeName"));

                #endregion // Property: ValueTypeName

                #region Property: ValuePath

                // ValuePath is also registered on NodeBinder further down; the two entries use
                // different resource keys, ValueMapper_ValuePath_Property and
                // NodeBinder_ValuePath_Property.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapper",
                                                         "ValuePath",
                                                         new DescriptionAttribute(SR.GetString("ValueMapper_ValuePath_Property")),
                                                         new DisplayNameAttribute("ValuePath"));

                #endregion // Property: ValuePath

                #region Property: MappingMode

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapper",
                                                         "MappingMode",
                                                         new DescriptionAttribute(SR.GetString("ValueMapper_MappingMode_Property")),
                                                         new DisplayNameAttribute("MappingMode"));

                #endregion // Property: MappingMode

                #endregion // Class: ValueMapper

                #region Class: GroupValueMapper

                type = asm.GetType("Synetors.Controls.Charts.GroupValueMapper");

                // GroupValueMapper is hidden the same way. It is also one of the four types listed
                // by NewItemTypesAttribute for XamTreemap.ValueMappers at the end of the getter.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.GroupValueMapper",
                                                         toolboxBrowsableAttribute);

                #region Property: GroupValues

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.GroupValueMapper",
                                                         "GroupValues",
                                                         new DescriptionAttribute(SR.GetString("GroupValueMapper_GroupValues_Property")),
                                                         new DisplayNameAttribute("GroupValues"));

                #endregion // Property: GroupValues

                #region Property: Order

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.GroupValueMapper",
                                                         "Order",
                                                         new DescriptionAttribute(SR.GetString("GroupValueMapper_Order_Property")),
                                                         new DisplayNameAttribute("Order"));

                #endregion // Property: Order

                #endregion // Class: GroupValueMapper

                #region Class: TreemapNode

                type = asm.GetType("Synetors.Controls.Charts.TreemapNode");

                // TreemapNode differs from most hidden classes because its non-VS flag comes from
                // the XamTreemapSupportingControlsAssetLibrary resource string. Under devenv.exe
                // it gets value 2 or No, since hideFromToolbox is true. Outside devenv.exe it gets
                // Yes when that string is non-empty.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

                // Also carries a ToolboxCategoryAttribute built from the same resource string that
                // set the non-VS flag.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNode",
                                                         toolboxBrowsableAttribute,
                                                         new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

                #region Property: Text

                // Text, Fill and CornerRadius on TreemapNode get descriptions and display names
                // only; no category attribute is added for them.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNode",
                                                         "Text",
                                                         new DescriptionAttribute(SR.GetString("TreemapNode_Text_Property")),
                                                         new DisplayNameAttribute("Text"));

                #endregion // Property: Text

                #region Property: Fill

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNode",
                                                         "Fill",
                                                         new DescriptionAttribute(SR.GetString("TreemapNode_Fill_Property")),
                                                         new DisplayNameAttribute("Fill"));

                #endregion // Property: Fill

                #region Property: CornerRadius

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNode",
                                                         "CornerRadius",
                                                         new DescriptionAttribute(SR.GetString("TreemapNode_CornerRadius_Property")),
                                                         new DisplayNameAttribute("CornerRadius"));

                #endregion // Property: CornerRadius

                #endregion // Class: TreemapNode

                #region Class: ColorMapper

                type = asm.GetType("Synetors.Controls.Charts.ColorMapper");

                // ColorMapper is hidden like the other mappers and is listed as a new item type
                // for XamTreemap.ValueMappers.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ColorMapper",
                                                         toolboxBrowsableAttribute);

                #region Property: From

                // From and To also exist on DoubleMapper and RadialColorMapper. Each pair is
                // registered on its own class with class-prefixed resource keys, so their
                // descriptions can differ.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ColorMapper",
                                                         "From",
                                                         new DescriptionAttribute(SR.GetString("ColorMapper_From_Property")),
                                                         new DisplayNameAttribute("From"));

                #endregion // Property: From

                #region Property: To

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ColorMapper",
                                                         "To",
                                                         new DescriptionAttribute(SR.GetString("ColorMapper_To_Property")),
                                                         new DisplayNameAttribute("To"));

                #endregion // Property: To

                #endregion // Class: ColorMapper

                #region Class: NodeBinder

                type = asm.GetType("Synetors.Controls.Charts.NodeBinder");

                // NodeBinder takes the hidden pattern, getting value 2 or No under devenv.exe and
                // No in other hosts.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         toolboxBrowsableAttribute);

                #region Property: TargetTypeName

                // The NodeBinder path properties (ValuePath, TextPath, ItemsSourcePath,
                // ToolTipMemberPath) get no TypeConverterAttribute here, unlike
                // XamTreemap.ItemsSourceRoot.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "TargetTypeName",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_TargetTypeName_Property")),
                                                         new DisplayNameAttribute("TargetTypeName"));

                #endregion // Property: TargetTypeName

                #region Property: ValuePath

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "ValuePath",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_ValuePath_Property")),
                                                         new DisplayNameAttribute("ValuePath"));

                #endregion // Property: ValuePath

                #region Property: TextPath

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "TextPath",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_TextPath_Property")),
                                                         new DisplayNameAttribute("TextPath"));

                #endregion // Property: TextPath

                #region Property: ItemsSourcePath

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "ItemsSourcePath",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_ItemsSourcePath_Property")),
                                                         new DisplayNameAttribute("ItemsSourcePath"));

                #endregion // Property: ItemsSourcePath

                #region Property: NodeStyle

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "NodeStyle",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_NodeStyle_Property")),
                                                         new DisplayNameAttribute("NodeStyle"));

                #endregion // Property: NodeStyle

                #region Property: ToolTipMemberPath

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "ToolTipMemberPath",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_ToolTipMemberPath_Property")),
                                                         new DisplayNameAttribute("ToolTipMemberPath"));

                #endregion // Property: ToolTipMemberPath

                #region Property: ToolTipContentTemplate

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinder",
                                                         "ToolTipContentTemplate",
                                                         new DescriptionAttribute(SR.GetString("NodeBinder_ToolTipContentTemplate_Property")),
                                                         new DisplayNameAttribute("ToolTipContentTemplate"));

                #endregion // Property: ToolTipContentTemplate

                #endregion // Class: NodeBinder

                #region Class: NodesPanel

                type = asm.GetType("Synetors.Controls.Charts.NodesPanel");

                // NodesPanel passes the same arguments as TreemapNode. The two follow the same
                // visibility rules and share the supporting-controls toolbox category.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

                // Only class-level attributes are registered for NodesPanel; no property entries
                // follow in this block.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodesPanel",
                                                         toolboxBrowsableAttribute,
                                                         new ToolboxCategoryAttribute(SR.GetString("XamTreemapSupportingControlsAssetLibrary")));

                #endregion // Class: NodesPanel

                #region Class: RangeMapper

                type = asm.GetType("Synetors.Controls.Charts.RangeMapper");

                // RangeMapper is hidden like the other mappers. It is not among the four types
                // listed by NewItemTypesAttribute at the end of the getter.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RangeMapper",
                                                         toolboxBrowsableAttribute);

                #region Property: DataMinimum

                // DataMinimum, DataMaximum, ActualDataMinimum and ActualDataMaximum are four
                // independent entries, each with its own resource key.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RangeMapper",
                                                         "DataMinimum",
                                                         new DescriptionAttribute(SR.GetString("RangeMapper_DataMinimum_Property")),
                                                         new DisplayNameAttribute("DataMinimum"));

                #endregion // Property: DataMinimum

                #region Property: DataMaximum

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RangeMapper",
                                                         "DataMaximum",
                                                         new DescriptionAttribute(SR.GetString("RangeMapper_DataMaximum_Property")),
                                                         new DisplayNameAttribute("DataMaximum"));

                #endregion // Property: DataMaximum

                #region Property: ActualDataMinimum

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RangeMapper",
                                                         "ActualDataMinimum",
                                                         new DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMinimum_Property")),
                                                         new DisplayNameAttribute("ActualDataMinimum"));

                #endregion // Property: ActualDataMinimum

                #region Property: ActualDataMaximum

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RangeMapper",
                                                         "ActualDataMaximum",
                                                         new DescriptionAttribute(SR.GetString("RangeMapper_ActualDataMaximum_Property")),
                                                         new DisplayNameAttribute("ActualDataMaximum"));

                #endregion // Property: ActualDataMaximum

                #endregion // Class: RangeMapper

                #region Class: DoubleMapper

                type = asm.GetType("Synetors.Controls.Charts.DoubleMapper");

                // DoubleMapper is hidden the same way and appears in the NewItemTypesAttribute
                // list for ValueMappers.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.DoubleMapper",
                                                         toolboxBrowsableAttribute);

                #region Property: From

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.DoubleMapper",
                                                         "From",
                                                         new DescriptionAttribute(SR.GetString("DoubleMapper_From_Property")),
                                                         new DisplayNameAttribute("From"));

                #endregion // Property: From

                #region Property: To

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.DoubleMapper",
                                                         "To",
                                                         new DescriptionAttribute(SR.GetString("DoubleMapper_To_Property")),
                                                         new DisplayNameAttribute("To"));

                #endregion // Property: To

                #endregion // Class: DoubleMapper

                #region Class: RadialColorMapper

                type = asm.GetType("Synetors.Controls.Charts.RadialColorMapper");

                // RadialColorMapper follows the same hidden pattern and is the last of the four
                // types in the NewItemTypesAttribute list.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RadialColorMapper",
                                                         toolboxBrowsableAttribute);

                #region Property: From

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RadialColorMapper",
                                                         "From",
                                                         new DescriptionAttribute(SR.GetString("RadialColorMapper_From_Property")),
                                                         new DisplayNameAttribute("From"));

                #endregion // Property: From

                #region Property: To

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.RadialColorMapper",
                                                         "To",
                                                         new DescriptionAttribute(SR.GetString("RadialColorMapper_To_Property")),
                                                         new DisplayNameAttribute("To"));

                #endregion // Property: To

                #endregion // Class: RadialColorMapper

                #region Class: NodeBinderCollection

                type = asm.GetType("Synetors.Controls.Charts.NodeBinderCollection");

                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                // Collection classes receive only a class-level visibility attribute and no
                // property entries.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.NodeBinderCollection",
                                                         toolboxBrowsableAttribute);

                #endregion // Class: NodeBinderCollection

                #region Class: ValueMapperCollection

                type = asm.GetType("Synetors.Controls.Charts.ValueMapperCollection");

                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                // ValueMapperCollection is registered by name only. The item types offered for new
                // entries are attached to XamTreemap.ValueMappers, not to this collection type.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.ValueMapperCollection",
                                                         toolboxBrowsableAttribute);

                #endregion // Class: ValueMapperCollection

                #region Class: LayoutTypeChangedEventArgs

                type = asm.GetType("Synetors.Controls.Charts.LayoutTypeChangedEventArgs");

                // Both layout EventArgs classes use the hidden pattern and register a single
                // property each.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.LayoutTypeChangedEventArgs",
                                                         toolboxBrowsableAttribute);

                #region Property: NewLayoutType

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.LayoutTypeChangedEventArgs",
                                                         "NewLayoutType",
                                                         new DescriptionAttribute(SR.GetString("LayoutTypeChangedEventArgs_NewLayoutType_Property")),
                                                         new DisplayNameAttribute("NewLayoutType"));

                #endregion // Property: NewLayoutType

                #endregion // Class: LayoutTypeChangedEventArgs

                #region Class: LayoutOrientationChangedEventArgs

                type = asm.GetType("Synetors.Controls.Charts.LayoutOrientationChangedEventArgs");

                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.LayoutOrientationChangedEventArgs",
                                                         toolboxBrowsableAttribute);

                #region Property: NewLayoutOrientation

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.LayoutOrientationChangedEventArgs",
                                                         "NewLayoutOrientation",
                                                         new DescriptionAttribute(SR.GetString("LayoutOrientationChangedEventArgs_NewLayoutOrientation_Property")),
                                                         new DisplayNameAttribute("NewLayoutOrientation"));

                #endregion // Property: NewLayoutOrientation

                #endregion // Class: LayoutOrientationChangedEventArgs

                #region Class: XamTreemapAutomationPeer

                // The automation peer lives in the AutomationPeers namespace, so its full name
                // includes that segment. A mismatch would make asm.GetType return null, and that
                // null would reach Utility.AddTelemetryAttributes below.
                type = asm.GetType("Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer");

                // Hidden like the EventArgs classes: value 2 or No under devenv.exe, and No
                // elsewhere.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer",
                                                         toolboxBrowsableAttribute);

                // Receives the peer type looked up at the start of this block. Like the XamTreemap
                // call, it runs after that class's visibility attribute is registered.
                Utility.AddTelemetryAttributes(builder, type);

                #region Property: Treemap

                // Peer properties get their own category from the
                // XamTreemapAutomationPeer_Properties resource string, paired with the peer's full
                // type name rather than XamTreemap's.
                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer",
                                                         "Treemap",
                                                         new DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_Treemap_Property")),
                                                         new DisplayNameAttribute("Treemap"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemapAutomationPeer_Properties"), "Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer"));

                #endregion // Property: Treemap

                #region Property: CurrentView

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer",
                                                         "CurrentView",
                                                         new DescriptionAttribute(SR.GetString("XamTreemapAutomationPeer_CurrentView_Property")),
                                                         new DisplayNameAttribute("CurrentView"),
                                                         DesignMetadataHelper.CreateCategory(SR.GetString("XamTreemapAutomationPeer_Properties"), "Synetors.Controls.Charts.AutomationPeers.XamTreemapAutomationPeer"));

                #endregion // Property: CurrentView

                #endregion // Class: XamTreemapAutomationPeer

                #region Class: TreemapNodeMouseEventArgs

                type = asm.GetType("Synetors.Controls.Charts.TreemapNodeMouseEventArgs");

                // TreemapNodeMouseEventArgs registers the same property names as the click
                // EventArgs, under its own class-prefixed resource keys.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeMouseEventArgs",
                                                         toolboxBrowsableAttribute);

                #region Property: Node

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeMouseEventArgs",
                                                         "Node",
                                                         new DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_Node_Property")),
                                                         new DisplayNameAttribute("Node"));

                #endregion // Property: Node

                #region Property: MouseEventArgs

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeMouseEventArgs",
                                                         "MouseEventArgs",
                                                         new DescriptionAttribute(SR.GetString("TreemapNodeMouseEventArgs_MouseEventArgs_Property")),
                                                         new DisplayNameAttribute("MouseEventArgs"));

                #endregion // Property: MouseEventArgs

                #endregion // Class: TreemapNodeMouseEventArgs

                #region Class: TreemapNodeMouseWheelEventArgs

                type = asm.GetType("Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs");

                // The mouse-wheel EventArgs class repeats the hidden pattern with Node and
                // MouseEventArgs properties.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs",
                                                         toolboxBrowsableAttribute);

                #region Property: Node

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs",
                                                         "Node",
                                                         new DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_Node_Property")),
                                                         new DisplayNameAttribute("Node"));

                #endregion // Property: Node

                #region Property: MouseEventArgs

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.TreemapNodeMouseWheelEventArgs",
                                                         "MouseEventArgs",
                                                         new DescriptionAttribute(SR.GetString("TreemapNodeMouseWheelEventArgs_MouseEventArgs_Property")),
                                                         new DisplayNameAttribute("MouseEventArgs"));

                #endregion // Property: MouseEventArgs

                #endregion // Class: TreemapNodeMouseWheelEventArgs

                #region Class: TreemapNodeAutomationPeer

                type = asm.GetType("Synetors.Controls.Charts.AutomationPeers.TreemapNodeAutomationPeer");

                // TreemapNodeAutomationPeer gets only the visibility attribute, with no property
                // entries and no AddTelemetryAttributes call.
                toolboxBrowsableAttribute = ConstructToolboxBrowsableAttribute(currentProcessIsVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));

                DesignMetadataHelper.AddCustomAttributes(builder,
                                                         "Synetors.Controls.Charts.AutomationPeers.TreemapNodeAutomationPeer",
                                                         toolboxBrowsableAttribute);

                #endregion // Class: TreemapNodeAutomationPeer

                // Runs after all the name-based registrations, adding one more attribute for
                // XamTreemap.ValueMappers to the same builder.
                AddCustomAttributes(builder);

                // CreateTable produces the table handed back to the designer. The builder is
                // local, so the class keeps nothing from this build.
                return builder.CreateTable();
            }
        }

        /// <summary>
        /// Adds attributes using compile-time type references rather than full-name strings.
        /// XamTreemap.ValueMappers gets a NewItemTypesAttribute listing GroupValueMapper,
        /// DoubleMapper, ColorMapper and RadialColorMapper, the types the designer's collection
        /// editor offers when a new item is added. ValueMapper and RangeMapper are not in the list.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            builder.AddCustomAttributes(typeof(XamTreemap), "ValueMappers",
                                     new NewItemTypesAttribute(
                                         typeof(GroupValueMapper),
                                         typeof(DoubleMapper),
                                         typeof(ColorMapper),
                                         typeof(RadialColorMapper)))
                ;
        }

        #endregion // AttributeTable

        #endregion // Properties
    }
}
