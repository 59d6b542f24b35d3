/*
 * Builds the design-time attribute table for the map control assembly, which a designer host reads
 * through IProvideAttributeTable. Each read of AttributeTable checks whether the host process is
 * devenv.exe and whether the design assembly exports a ToolboxBrowsableBehavior enum. It then
 * walks a fixed list of type names, getting a toolbox-visibility attribute for each from
 * ConstructToolboxBrowsableAttribute. It also adds Description and DisplayName attributes to
 * chosen properties, with the text looked up in SR under keys shaped Type_Member_Property. Seven
 * control types get a toolbox category and stay visible; the rest are hidden. The builder becomes
 * the table only in the last step.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using Synetors.Controls.Maps;
using Microsoft.Windows.Design;

namespace Synetors.Controls.Maps.XamMapDesign
{
    /// <summary>
    /// Keeps no per-instance state. The three byte fields and ToolboxBrowsableBehaviorType are
    /// static, so they are shared by every MetadataStore, and ToolboxBrowsableBehaviorType is
    /// resolved once when the class is first touched. All other work happens inside the
    /// AttributeTable getter, which runs its full sequence on each call.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        ///     The version of ToolboxBrowsableBehavior that designates the default behavior --
        ///         add to toolbox by default and control appearance with ToolboxBrowsable attribute.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;

        /// <summary>
        ///     The version of ToolboxBrowsableBehavior that says that the type can be added
        ///         manually by the user but is not in the toolbox by default.
        /// </summary>
        private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;

        /// <summary>
        ///     The version of ToolboxBrowsableBehavior that really hides the type from the toolbox.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_Disabled = 2;

        /// <summary>
        /// System type of ToolboxBrowsableBehavior - server version of the VS add-on may be
        ///     compiled with an older version of the Microsoft.Windows.Design assembly without
        ///     this enumeration. If that is the case then this type will be null.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType =
            typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

        /// <summary>
        /// Constructs the tool box browsable attribute.
        /// </summary>
        /// <param name="isVS">if set to <c>true</c> the the add-on is hosted in Visualy Studio otherwise it is hosted in the Blend host.</param>
        /// <param name="supportsToolboxBrowsableBehavior">if set to <c>true</c> the add-in is hosted in a Visual Studio version that is higher or equal to Visual Studio 2010.</param>
        /// <param name="hideFromToolbox">if set to <c>true</c> then the component to which this attribute will be assigned should be hidden from the toolbox (nevertheless the user could add it manually when he saw that it is not in the toolbox).</param>
        /// <param name="couldBeAddedToToolboxManually">if set to <c>true</c> then the component to which this attribute will be assigned could be added to the toolbox manually (this argument is irrelevant if the toolbox should not be hidden at all.</param>
        /// <param name="shouldAddIfNotVS">if set to <c>true</c> the add-in is hosted in Blend and the component should show up in the toolbox, otherwise it should not.</param>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            // Stays null only if the first branch runs and no behaviour value is produced. In the
            // other two branches it is always set to one of the shared
            // ToolboxBrowsableAttribute.Yes or No instances.
            Attribute result = null;
            // Holds a boxed value of the runtime enum type. It is typed as object because
            // ToolboxBrowsableBehavior is not referenced at compile time and is only reached
            // through the Type found by reflection.
            object toolBoxBrowsableBehavior = null;
            // Both flags must hold. The host must be devenv.exe, and ToolboxBrowsableBehaviorType
            // must be non-null. Enum.ToObject below throws ArgumentNullException for a null type,
            // so callers must only pass supportsToolboxBrowsableBehavior as true when that type
            // was found, as the getter does. The non-short-circuit & evaluates both bools but
            // yields the same truth value as &&.
            if (supportsToolboxBrowsableBehavior & isVS)
            {
                // Maps the two request flags onto the three stored bytes. With hide and manual-add
                // both true you get 1. With hide true and manual-add false you get 2. With hide
                // false you get 0, whatever the manual-add flag says. For example, the PathElement
                // call passes hide=true and manual-add=false, so it takes the middle branch.
                // Enum.ToObject turns byte 2 into the enum member with that underlying value.
                if (hideFromToolbox & couldBeAddedToToolboxManually)
                    toolBoxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                else if (hideFromToolbox)
                    toolBoxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                else
                    toolBoxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                // Activator.CreateInstance picks the ToolboxBrowsableAttribute constructor whose
                // single parameter matches the runtime enum type. The attribute is built by
                // reflection because the constructor taking that enum cannot be named in source
                // when the referenced design assembly may not declare it. The cast to Attribute is
                // safe because the instantiated type is ToolboxBrowsableAttribute.
                if (toolBoxBrowsableBehavior != null)
                    result = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), toolBoxBrowsableBehavior);
            }
            else if (isVS) 
            {
                // This is the devenv.exe case where the enum type was not found. Only the boolean
                // form exists here, so the third option (hidden but addable by hand) collapses
                // into No. couldBeAddedToToolboxManually and shouldAddIfNotVS have no effect on
                // this path.
                result = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else 
            {
                // This is a host other than devenv.exe. Here visibility depends only on
                // shouldAddIfNotVS, and hideFromToolbox is not consulted. The getter passes a
                // value derived from whether a toolbox-category resource string is non-empty, so a
                // type shows up only when its category text exists.
                result = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            // The caller passes whatever comes back straight to
            // DesignMetadataHelper.AddCustomAttributes as the type-level attribute.
            return result;
        }

        /// <summary>
        /// The getter is the whole public surface of this class and is what the designer host calls
        /// to get the metadata. A new builder and table are produced on every read; nothing is
        /// cached between calls.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // The order inside the getter matters. The two host flags must be computed before any
            // ConstructToolboxBrowsableAttribute call, every registration must precede
            // builder.CreateTable, and the web request is issued before any attribute is added.
            get
            {
                    // test for VS via process
                bool isVS = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // This is true only when the reflection lookup in the static initializer found an
                // exported type named ToolboxBrowsableBehavior in the assembly that defines
                // ToolboxBrowsableAttribute. It is passed unchanged to every
                // ConstructToolboxBrowsableAttribute call, so all types in one table use the same
                // attribute form.
                bool supportsToolboxBrowsableBehavior = ToolboxBrowsableBehaviorType != null;
		  
                // Collects every type-level and member-level attribute added below. Nothing
                // becomes visible to the designer until CreateTable is called on it in the final
                // return.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // XamMap is referenced with typeof only to reach its containing assembly at
                // compile time. The same variable is later reassigned to each Type found by name.
                Type someTypeInTheAssembly = typeof(XamMap);
                // Every later assembly.GetType call resolves a full type name against this
                // assembly. Assembly.GetType(string) returns null rather than throwing when the
                // name is absent.
                Assembly assembly = someTypeInTheAssembly.Assembly;
                // Reused for each type block. It is overwritten by the
                // ConstructToolboxBrowsableAttribute call at the start of every block, so a value
                // never carries from one type to the next.
                Attribute attribute = null;


                // Calls Utility.SendWebRequest with a RequestData built from the control assembly
                // and the label "Read attributes". Because it sits inside the getter, it runs once
                // per table request, before any attribute registration.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));



            // First of the repeated per-type blocks, each with the same steps. The full name is
            // looked up in the assembly, a toolbox attribute is built, that attribute is
            // registered on the type by name, and then the named properties get description and
            // display-name attributes. PathElement receives three property entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.PathElement");
            // Passing an empty literal makes the last argument false, because
            // string.IsNullOrEmpty("") is true. For PathElement this traces as follows: in
            // devenv.exe with the enum present, hide=true and manual-add=false give byte 2; in
            // devenv.exe without the enum, the result is No; in any other host, it is No.
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            // Registers by the type's full name string, not by the Type just looked up. The
            // attribute therefore reaches the table through DesignMetadataHelper even if the
            // earlier GetType returned null.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.PathElement", attribute);

            // The property-level form adds a member name after the type name. The description text
            // is read from SR under "PathElement_Polylines_Property", and the display name is the
            // property name itself, so the grid shows the same label as the code.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.PathElement", "Polylines", new DescriptionAttribute(global::SR.GetString("PathElement_Polylines_Property")), new DisplayNameAttribute("Polylines"));
            // WorldRect is also registered on MapElement, XamMap, MapLayer, SurfaceElement,
            // SymbolElement and other types. Each entry is keyed by its own type name, and each
            // reads its own resource key, so they do not share text.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.PathElement", "WorldRect", new DescriptionAttribute(global::SR.GetString("PathElement_WorldRect_Property")), new DisplayNameAttribute("WorldRect"));
            // ActualZIndex is registered separately on PathElement, MapElement, SurfaceElement and
            // SymbolElement, each with a resource key prefixed by its own type name.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.PathElement", "ActualZIndex", new DescriptionAttribute(global::SR.GetString("PathElement_ActualZIndex_Property")), new DisplayNameAttribute("ActualZIndex"));

            // MapElement is hidden from the toolbox with the same arguments as PathElement. It has
            // the longest uncategorised property list in the table: 58 property entries from
            // LogicalParent to StrokeDashArray. None of them get a category, unlike the XamMap and
            // MapLayer entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElement");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", attribute);

            // Many MapElement entries come in pairs, such as ToolTip and ActualToolTip or Fill and
            // ActualFill. Each member of a pair is registered independently with its own resource
            // key, so removing one does not affect the other.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapElement_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Layer", new DescriptionAttribute(global::SR.GetString("MapElement_Layer_Property")), new DisplayNameAttribute("Layer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "HasCustomProperties", new DescriptionAttribute(global::SR.GetString("MapElement_HasCustomProperties_Property")), new DisplayNameAttribute("HasCustomProperties"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "WorldRect", new DescriptionAttribute(global::SR.GetString("MapElement_WorldRect_Property")), new DisplayNameAttribute("WorldRect"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualSymbolOrigin", new DescriptionAttribute(global::SR.GetString("MapElement_ActualSymbolOrigin_Property")), new DisplayNameAttribute("ActualSymbolOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "SymbolOrigin", new DescriptionAttribute(global::SR.GetString("MapElement_SymbolOrigin_Property")), new DisplayNameAttribute("SymbolOrigin"));
            // The member name Name is registered like any other property. Its description is
            // looked up under the key MapElement_Name_Property.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Name", new DescriptionAttribute(global::SR.GetString("MapElement_Name_Property")), new DisplayNameAttribute("Name"));
            // Besides description and display name, ToolTip gets a TypeConverterAttribute naming
            // StringConverter. A ComponentModel-based property grid then converts the value to and
            // from a plain string when editing, instead of using the property type's own
            // converter.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ToolTip", new DescriptionAttribute(global::SR.GetString("MapElement_ToolTip_Property")), new DisplayNameAttribute("ToolTip"), new TypeConverterAttribute(typeof(StringConverter)));
            // ActualToolTip carries the same StringConverter attribute as ToolTip. These are the
            // only two MapElement entries with a third attribute.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualToolTip", new DescriptionAttribute(global::SR.GetString("MapElement_ActualToolTip_Property")), new DisplayNameAttribute("ActualToolTip"), new TypeConverterAttribute(typeof(StringConverter)));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Visibility", new DescriptionAttribute(global::SR.GetString("MapElement_Visibility_Property")), new DisplayNameAttribute("Visibility"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualVisibility", new DescriptionAttribute(global::SR.GetString("MapElement_ActualVisibility_Property")), new DisplayNameAttribute("ActualVisibility"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ZIndex", new DescriptionAttribute(global::SR.GetString("MapElement_ZIndex_Property")), new DisplayNameAttribute("ZIndex"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualZIndex", new DescriptionAttribute(global::SR.GetString("MapElement_ActualZIndex_Property")), new DisplayNameAttribute("ActualZIndex"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualValueTemplate", new DescriptionAttribute(global::SR.GetString("MapElement_ActualValueTemplate_Property")), new DisplayNameAttribute("ActualValueTemplate"));
            // Value and ScaledValue are separate entries. Each takes its description from its own
            // MapElement_*_Property key.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Value", new DescriptionAttribute(global::SR.GetString("MapElement_Value_Property")), new DisplayNameAttribute("Value"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ScaledValue", new DescriptionAttribute(global::SR.GetString("MapElement_ScaledValue_Property")), new DisplayNameAttribute("ScaledValue"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualFillMode", new DescriptionAttribute(global::SR.GetString("MapElement_ActualFillMode_Property")), new DisplayNameAttribute("ActualFillMode"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Caption", new DescriptionAttribute(global::SR.GetString("MapElement_Caption_Property")), new DisplayNameAttribute("Caption"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualCaption", new DescriptionAttribute(global::SR.GetString("MapElement_ActualCaption_Property")), new DisplayNameAttribute("ActualCaption"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualIsSensitive", new DescriptionAttribute(global::SR.GetString("MapElement_ActualIsSensitive_Property")), new DisplayNameAttribute("ActualIsSensitive"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "IsSensitive", new DescriptionAttribute(global::SR.GetString("MapElement_IsSensitive_Property")), new DisplayNameAttribute("IsSensitive"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualIsSelectable", new DescriptionAttribute(global::SR.GetString("MapElement_ActualIsSelectable_Property")), new DisplayNameAttribute("ActualIsSelectable"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "IsSelectable", new DescriptionAttribute(global::SR.GetString("MapElement_IsSelectable_Property")), new DisplayNameAttribute("IsSelectable"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualIsClickable", new DescriptionAttribute(global::SR.GetString("MapElement_ActualIsClickable_Property")), new DisplayNameAttribute("ActualIsClickable"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "IsClickable", new DescriptionAttribute(global::SR.GetString("MapElement_IsClickable_Property")), new DisplayNameAttribute("IsClickable"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "FontFamily", new DescriptionAttribute(global::SR.GetString("MapElement_FontFamily_Property")), new DisplayNameAttribute("FontFamily"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualFontFamily", new DescriptionAttribute(global::SR.GetString("MapElement_ActualFontFamily_Property")), new DisplayNameAttribute("ActualFontFamily"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "FontSize", new DescriptionAttribute(global::SR.GetString("MapElement_FontSize_Property")), new DisplayNameAttribute("FontSize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualFontSize", new DescriptionAttribute(global::SR.GetString("MapElement_ActualFontSize_Property")), new DisplayNameAttribute("ActualFontSize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "FontStyle", new DescriptionAttribute(global::SR.GetString("MapElement_FontStyle_Property")), new DisplayNameAttribute("FontStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualFontStyle", new DescriptionAttribute(global::SR.GetString("MapElement_ActualFontStyle_Property")), new DisplayNameAttribute("ActualFontStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "FontWeight", new DescriptionAttribute(global::SR.GetString("MapElement_FontWeight_Property")), new DisplayNameAttribute("FontWeight"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualFontWeight", new DescriptionAttribute(global::SR.GetString("MapElement_ActualFontWeight_Property")), new DisplayNameAttribute("ActualFontWeight"));
            // The font, foreground, shadow, fill and stroke entries continue the pattern: a plain
            // property followed by its Actual counterpart. Exceptions are ActualShadowStroke and
            // the final dash-array pair, whose order is reversed.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Foreground", new DescriptionAttribute(global::SR.GetString("MapElement_Foreground_Property")), new DisplayNameAttribute("Foreground"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualForeground", new DescriptionAttribute(global::SR.GetString("MapElement_ActualForeground_Property")), new DisplayNameAttribute("ActualForeground"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ShadowFill", new DescriptionAttribute(global::SR.GetString("MapElement_ShadowFill_Property")), new DisplayNameAttribute("ShadowFill"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualShadowFill", new DescriptionAttribute(global::SR.GetString("MapElement_ActualShadowFill_Property")), new DisplayNameAttribute("ActualShadowFill"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualShadowStroke", new DescriptionAttribute(global::SR.GetString("MapElement_ActualShadowStroke_Property")), new DisplayNameAttribute("ActualShadowStroke"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ShadowOffset", new DescriptionAttribute(global::SR.GetString("MapElement_ShadowOffset_Property")), new DisplayNameAttribute("ShadowOffset"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualShadowOffset", new DescriptionAttribute(global::SR.GetString("MapElement_ActualShadowOffset_Property")), new DisplayNameAttribute("ActualShadowOffset"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Fill", new DescriptionAttribute(global::SR.GetString("MapElement_Fill_Property")), new DisplayNameAttribute("Fill"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualFill", new DescriptionAttribute(global::SR.GetString("MapElement_ActualFill_Property")), new DisplayNameAttribute("ActualFill"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "Stroke", new DescriptionAttribute(global::SR.GetString("MapElement_Stroke_Property")), new DisplayNameAttribute("Stroke"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStroke", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStroke_Property")), new DisplayNameAttribute("ActualStroke"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeDashCap", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeDashCap_Property")), new DisplayNameAttribute("StrokeDashCap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeDashCap", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeDashCap_Property")), new DisplayNameAttribute("ActualStrokeDashCap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeStartLineCap", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeStartLineCap_Property")), new DisplayNameAttribute("StrokeStartLineCap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeStartLineCap", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeStartLineCap_Property")), new DisplayNameAttribute("ActualStrokeStartLineCap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeEndLineCap", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeEndLineCap_Property")), new DisplayNameAttribute("StrokeEndLineCap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeEndLineCap", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeEndLineCap_Property")), new DisplayNameAttribute("ActualStrokeEndLineCap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeLineJoin", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeLineJoin_Property")), new DisplayNameAttribute("StrokeLineJoin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeLineJoin", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeLineJoin_Property")), new DisplayNameAttribute("ActualStrokeLineJoin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeMiterLimit", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeMiterLimit_Property")), new DisplayNameAttribute("StrokeMiterLimit"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeMiterLimit", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeMiterLimit_Property")), new DisplayNameAttribute("ActualStrokeMiterLimit"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeThickness", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeThickness", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeThickness_Property")), new DisplayNameAttribute("ActualStrokeThickness"));
            // ActualStrokeDashArray is registered before StrokeDashArray, the reverse of the
            // neighbouring pairs. Registration order within a type has no effect on which
            // attributes are attached.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "ActualStrokeDashArray", new DescriptionAttribute(global::SR.GetString("MapElement_ActualStrokeDashArray_Property")), new DisplayNameAttribute("ActualStrokeDashArray"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElement", "StrokeDashArray", new DescriptionAttribute(global::SR.GetString("MapElement_StrokeDashArray_Property")), new DisplayNameAttribute("StrokeDashArray"));

            // MapViewport is hidden from the toolbox like PathElement. Fourteen of its properties,
            // from GridStroke to MultiScaleImage, get description and display-name entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapViewport");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", attribute);

            // The four Grid entries come first in the MapViewport list. Each reads its text from a
            // MapViewport_Grid*_Property key.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "GridStroke", new DescriptionAttribute(global::SR.GetString("MapViewport_GridStroke_Property")), new DisplayNameAttribute("GridStroke"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "GridStrokeThickness", new DescriptionAttribute(global::SR.GetString("MapViewport_GridStrokeThickness_Property")), new DisplayNameAttribute("GridStrokeThickness"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "GridShadowStroke", new DescriptionAttribute(global::SR.GetString("MapViewport_GridShadowStroke_Property")), new DisplayNameAttribute("GridShadowStroke"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "GridShadowOffset", new DescriptionAttribute(global::SR.GetString("MapViewport_GridShadowOffset_Property")), new DisplayNameAttribute("GridShadowOffset"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapViewport_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            // Map, Rect and the drag and preview entries share the MapViewport_ key prefix.
            // Renaming any of those properties without renaming the matching SR key leaves the
            // description lookup pointing at a key no longer tied to a property.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "Map", new DescriptionAttribute(global::SR.GetString("MapViewport_Map_Property")), new DisplayNameAttribute("Map"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "Rect", new DescriptionAttribute(global::SR.GetString("MapViewport_Rect_Property")), new DisplayNameAttribute("Rect"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "DragPath", new DescriptionAttribute(global::SR.GetString("MapViewport_DragPath_Property")), new DisplayNameAttribute("DragPath"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "DragStyle", new DescriptionAttribute(global::SR.GetString("MapViewport_DragStyle_Property")), new DisplayNameAttribute("DragStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "PreviewPath", new DescriptionAttribute(global::SR.GetString("MapViewport_PreviewPath_Property")), new DisplayNameAttribute("PreviewPath"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "PreviewStyle", new DescriptionAttribute(global::SR.GetString("MapViewport_PreviewStyle_Property")), new DisplayNameAttribute("PreviewStyle"));
            // ContentPresenter, RootCanvas and MultiScaleImage get descriptions like the others.
            // Nothing in this file hides them from the property grid.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "ContentPresenter", new DescriptionAttribute(global::SR.GetString("MapViewport_ContentPresenter_Property")), new DisplayNameAttribute("ContentPresenter"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "RootCanvas", new DescriptionAttribute(global::SR.GetString("MapViewport_RootCanvas_Property")), new DisplayNameAttribute("RootCanvas"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapViewport", "MultiScaleImage", new DescriptionAttribute(global::SR.GetString("MapViewport_MultiScaleImage_Property")), new DisplayNameAttribute("MultiScaleImage"));

            // Event-argument types also receive a toolbox attribute. MapSelectionChangedEventArgs
            // gets only that type-level entry, with no property entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapSelectionChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSelectionChangedEventArgs", attribute);


            // The matching delegate type is registered on its own line by full name. With
            // hide=true it resolves the same way as the args class: byte 2, No, or No, depending
            // on the host.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapSelectionChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSelectionChangedEventHandler", attribute);

            // XamMap is the main control and the first type here passed hideFromToolbox=false. In
            // devenv.exe with the enum present, the else branch gives byte 0. Without the enum it
            // gives ToolboxBrowsableAttribute.Yes.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.XamMap");
            // For hosts other than devenv.exe, the last argument tests the SR text for
            // XamWebMapAssetLibrary. If that resource returns a non-empty string, the result is
            // Yes; if it returns an empty string, the result is No, so XamMap would stay out of
            // that host's toolbox.
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapAssetLibrary")));
            // The params list takes the toolbox attribute and a ToolboxCategoryAttribute together.
            // The category name comes from the same XamWebMapAssetLibrary resource that decided
            // visibility above.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapAssetLibrary")));
            // At this point someTypeInTheAssembly holds the result of assembly.GetType for XamMap.
            // It is passed to Utility.AddTelemetryAttributes together with the same builder, so
            // whatever that helper adds ends up in this table as well.
            Utility.AddTelemetryAttributes(builder, someTypeInTheAssembly);
            
            // Every XamMap property entry also receives a category made by
            // DesignMetadataHelper.CreateCategory from the XamMap_Properties resource and the type
            // name. The 33 entries from LogicalParent to MapTileSource are grouped under that one
            // category.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "LogicalParent", new DescriptionAttribute(global::SR.GetString("XamMap_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "IsClickable", new DescriptionAttribute(global::SR.GetString("XamMap_IsClickable_Property")), new DisplayNameAttribute("IsClickable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "IsPannable", new DescriptionAttribute(global::SR.GetString("XamMap_IsPannable_Property")), new DisplayNameAttribute("IsPannable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "IsZoomable", new DescriptionAttribute(global::SR.GetString("XamMap_IsZoomable_Property")), new DisplayNameAttribute("IsZoomable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "RootPanel", new DescriptionAttribute(global::SR.GetString("XamMap_RootPanel_Property")), new DisplayNameAttribute("RootPanel"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "RootElement", new DescriptionAttribute(global::SR.GetString("XamMap_RootElement_Property")), new DisplayNameAttribute("RootElement"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // MapProjection and MapProjectionType are separate entries with separate resource
            // keys. Both carry the same XamMap_Properties category.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "MapProjection", new DescriptionAttribute(global::SR.GetString("XamMap_MapProjection_Property")), new DisplayNameAttribute("MapProjection"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "MapProjectionType", new DescriptionAttribute(global::SR.GetString("XamMap_MapProjectionType_Property")), new DisplayNameAttribute("MapProjectionType"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // LogicalChildren is the only XamMap entry that also gets BrowsableAttribute.No. A
            // ComponentModel property grid leaves non-browsable properties out of its list, so its
            // description and category are set but not shown there.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "LogicalChildren", new DescriptionAttribute(global::SR.GetString("XamMap_LogicalChildren_Property")), new DisplayNameAttribute("LogicalChildren"), BrowsableAttribute.No, DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "GridDisplayMode", new DescriptionAttribute(global::SR.GetString("XamMap_GridDisplayMode_Property")), new DisplayNameAttribute("GridDisplayMode"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "Layers", new DescriptionAttribute(global::SR.GetString("XamMap_Layers_Property")), new DisplayNameAttribute("Layers"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // IsAutoWorldRect, WorldRect, AutoWorldRect and ActualWorldRect form one group of
            // world-rectangle entries. Each reads a separate XamMap_ resource key.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "IsAutoWorldRect", new DescriptionAttribute(global::SR.GetString("XamMap_IsAutoWorldRect_Property")), new DisplayNameAttribute("IsAutoWorldRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WorldRect", new DescriptionAttribute(global::SR.GetString("XamMap_WorldRect_Property")), new DisplayNameAttribute("WorldRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "AutoWorldRect", new DescriptionAttribute(global::SR.GetString("XamMap_AutoWorldRect_Property")), new DisplayNameAttribute("AutoWorldRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ActualWorldRect", new DescriptionAttribute(global::SR.GetString("XamMap_ActualWorldRect_Property")), new DisplayNameAttribute("ActualWorldRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // The Viewport entries run from Viewport to ViewportRect. They describe XamMap
            // members, not the separately registered MapViewport type.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "Viewport", new DescriptionAttribute(global::SR.GetString("XamMap_Viewport_Property")), new DisplayNameAttribute("Viewport"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ViewportMargin", new DescriptionAttribute(global::SR.GetString("XamMap_ViewportMargin_Property")), new DisplayNameAttribute("ViewportMargin"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ViewportBorderCornerRadius", new DescriptionAttribute(global::SR.GetString("XamMap_ViewportBorderCornerRadius_Property")), new DisplayNameAttribute("ViewportBorderCornerRadius"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ViewportBorderThickness", new DescriptionAttribute(global::SR.GetString("XamMap_ViewportBorderThickness_Property")), new DisplayNameAttribute("ViewportBorderThickness"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ViewportBorderBrush", new DescriptionAttribute(global::SR.GetString("XamMap_ViewportBorderBrush_Property")), new DisplayNameAttribute("ViewportBorderBrush"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ViewportBackground", new DescriptionAttribute(global::SR.GetString("XamMap_ViewportBackground_Property")), new DisplayNameAttribute("ViewportBackground"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ViewportRect", new DescriptionAttribute(global::SR.GetString("XamMap_ViewportRect_Property")), new DisplayNameAttribute("ViewportRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // The Window* entries cover animation, scale, center, rect and zoom settings. All of
            // them use the XamMap_Properties category.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowAnimationMode", new DescriptionAttribute(global::SR.GetString("XamMap_WindowAnimationMode_Property")), new DisplayNameAttribute("WindowAnimationMode"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowAnimationDuration", new DescriptionAttribute(global::SR.GetString("XamMap_WindowAnimationDuration_Property")), new DisplayNameAttribute("WindowAnimationDuration"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowScale", new DescriptionAttribute(global::SR.GetString("XamMap_WindowScale_Property")), new DisplayNameAttribute("WindowScale"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowCenter", new DescriptionAttribute(global::SR.GetString("XamMap_WindowCenter_Property")), new DisplayNameAttribute("WindowCenter"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowRect", new DescriptionAttribute(global::SR.GetString("XamMap_WindowRect_Property")), new DisplayNameAttribute("WindowRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowZoom", new DescriptionAttribute(global::SR.GetString("XamMap_WindowZoom_Property")), new DisplayNameAttribute("WindowZoom"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // WindowZoomMinimum and WindowZoomMaximum are described independently. This metadata
            // sets no range or validation between them.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowZoomMinimum", new DescriptionAttribute(global::SR.GetString("XamMap_WindowZoomMinimum_Property")), new DisplayNameAttribute("WindowZoomMinimum"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowZoomMaximum", new DescriptionAttribute(global::SR.GetString("XamMap_WindowZoomMaximum_Property")), new DisplayNameAttribute("WindowZoomMaximum"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "WindowZoomBase", new DescriptionAttribute(global::SR.GetString("XamMap_WindowZoomBase_Property")), new DisplayNameAttribute("WindowZoomBase"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "ElementHoverAction", new DescriptionAttribute(global::SR.GetString("XamMap_ElementHoverAction_Property")), new DisplayNameAttribute("ElementHoverAction"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));
            // MapTileSource is the last XamMap entry. After it, registration moves to the next
            // type with no further category attributes until MapLayer.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.XamMap", "MapTileSource", new DescriptionAttribute(global::SR.GetString("XamMap_MapTileSource_Property")), new DisplayNameAttribute("MapTileSource"), DesignMetadataHelper.CreateCategory(global::SR.GetString("XamMap_Properties"), "Synetors.Controls.Maps.XamMap"));

            // MapWorldRectChangedEventArgs is hidden from the toolbox and gets two property
            // entries, OldWorldRect and NewWorldRect.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapWorldRectChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWorldRectChangedEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWorldRectChangedEventArgs", "OldWorldRect", new DescriptionAttribute(global::SR.GetString("MapWorldRectChangedEventArgs_OldWorldRect_Property")), new DisplayNameAttribute("OldWorldRect"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWorldRectChangedEventArgs", "NewWorldRect", new DescriptionAttribute(global::SR.GetString("MapWorldRectChangedEventArgs_NewWorldRect_Property")), new DisplayNameAttribute("NewWorldRect"));

            // The WorldRect-changed delegate is registered separately with the same hide=true
            // arguments as its args class.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapWorldRectChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWorldRectChangedEventHandler", attribute);

            // SqlShapeReader is hidden and gets a single property entry, DataSource, whose text
            // comes from SqlShapeReader_DataSource_Property.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.SqlShapeReader");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SqlShapeReader", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SqlShapeReader", "DataSource", new DescriptionAttribute(global::SR.GetString("SqlShapeReader_DataSource_Property")), new DisplayNameAttribute("DataSource"));

            // Reader is hidden and gets entries for Layer, CoordinateSystem and DataMapping.
            // SqlShapeReader and ShapeFileReader have their own separate entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.Reader");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Reader", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Reader", "Layer", new DescriptionAttribute(global::SR.GetString("Reader_Layer_Property")), new DisplayNameAttribute("Layer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Reader", "CoordinateSystem", new DescriptionAttribute(global::SR.GetString("Reader_CoordinateSystem_Property")), new DisplayNameAttribute("CoordinateSystem"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Reader", "DataMapping", new DescriptionAttribute(global::SR.GetString("Reader_DataMapping_Property")), new DisplayNameAttribute("DataMapping"));

            // MillerCylindrical is the first projection type in the list. It is hidden, with
            // CentralMeridian and Radius described.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MillerCylindrical");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MillerCylindrical", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MillerCylindrical", "CentralMeridian", new DescriptionAttribute(global::SR.GetString("MillerCylindrical_CentralMeridian_Property")), new DisplayNameAttribute("CentralMeridian"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MillerCylindrical", "Radius", new DescriptionAttribute(global::SR.GetString("MillerCylindrical_Radius_Property")), new DisplayNameAttribute("Radius"));

            // Projection is hidden and gets only EllipsoidType. The concrete projection types each
            // register their own parameters separately.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.Projection");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Projection", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Projection", "EllipsoidType", new DescriptionAttribute(global::SR.GetString("Projection_EllipsoidType_Property")), new DisplayNameAttribute("EllipsoidType"));

            // Mercator is hidden with a single CentralMeridian entry. The key prefix Mercator_
            // keeps it apart from the CentralMeridian entries of the other projections.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.Mercator");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Mercator", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Mercator", "CentralMeridian", new DescriptionAttribute(global::SR.GetString("Mercator_CentralMeridian_Property")), new DisplayNameAttribute("CentralMeridian"));

            // LambertConformalConic is hidden and gets four entries: two standard parallels, a
            // latitude origin and a central meridian.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.LambertConformalConic");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LambertConformalConic", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LambertConformalConic", "StandardParallelNorth", new DescriptionAttribute(global::SR.GetString("LambertConformalConic_StandardParallelNorth_Property")), new DisplayNameAttribute("StandardParallelNorth"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LambertConformalConic", "StandardParallelSouth", new DescriptionAttribute(global::SR.GetString("LambertConformalConic_StandardParallelSouth_Property")), new DisplayNameAttribute("StandardParallelSouth"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LambertConformalConic", "LatitudeOrigin", new DescriptionAttribute(global::SR.GetString("LambertConformalConic_LatitudeOrigin_Property")), new DisplayNameAttribute("LatitudeOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LambertConformalConic", "CentralMeridian", new DescriptionAttribute(global::SR.GetString("LambertConformalConic_CentralMeridian_Property")), new DisplayNameAttribute("CentralMeridian"));

            // MapElementCollection gets only the hidden toolbox attribute. No properties are
            // described for it.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementCollection");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementCollection", attribute);


            // MapPolylineCollection is handled like MapElementCollection: a type-level hidden
            // attribute only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapPolylineCollection");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapPolylineCollection", attribute);

            // BubbleGauge is hidden and gets a single Value entry, read from
            // BubbleGauge_Value_Property.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.BubbleGauge");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BubbleGauge", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.BubbleGauge", "Value", new DescriptionAttribute(global::SR.GetString("BubbleGauge_Value_Property")), new DisplayNameAttribute("Value"));

            // MapNavigationPane is the second visible type. Its visibility for hosts other than
            // devenv.exe depends on the XamWebMapSupportingControlsAssetLibrary resource instead
            // of the one XamMap uses.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapNavigationPane");
            // The trace for hide=false: byte 0 in devenv.exe with the enum, Yes without it. In
            // other hosts the result is Yes only if that resource string is non-empty.
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));
            // The toolbox category comes from the supporting-controls resource. The supporting
            // panes below share it and so are grouped together, apart from XamMap.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));


            // The fifteen MapNavigationPane entries get no category attribute, unlike the XamMap
            // entries. A property grid therefore places them wherever its default grouping puts
            // uncategorised properties.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "Map", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_Map_Property")), new DisplayNameAttribute("Map"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "Orientation", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_Orientation_Property")), new DisplayNameAttribute("Orientation"));
            // The four pan-button entries each use their own MapNavigationPane_Pan*Button_Property
            // key.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "PanWestButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_PanWestButton_Property")), new DisplayNameAttribute("PanWestButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "PanSouthButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_PanSouthButton_Property")), new DisplayNameAttribute("PanSouthButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "PanEastButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_PanEastButton_Property")), new DisplayNameAttribute("PanEastButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "PanNorthButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_PanNorthButton_Property")), new DisplayNameAttribute("PanNorthButton"));
            // Back, Forward, ZoomIn, ZoomOut and Fit buttons, ZoomRange and the two root entries
            // complete the MapNavigationPane list.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "BackButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_BackButton_Property")), new DisplayNameAttribute("BackButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "ForwardButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_ForwardButton_Property")), new DisplayNameAttribute("ForwardButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "ZoomInButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_ZoomInButton_Property")), new DisplayNameAttribute("ZoomInButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "ZoomOutButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_ZoomOutButton_Property")), new DisplayNameAttribute("ZoomOutButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "FitButton", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_FitButton_Property")), new DisplayNameAttribute("FitButton"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "ZoomRange", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_ZoomRange_Property")), new DisplayNameAttribute("ZoomRange"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "HorizontalRoot", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_HorizontalRoot_Property")), new DisplayNameAttribute("HorizontalRoot"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapNavigationPane", "VerticalRoot", new DescriptionAttribute(global::SR.GetString("MapNavigationPane_VerticalRoot_Property")), new DisplayNameAttribute("VerticalRoot"));

            // MapPanPane is visible and categorised like MapNavigationPane, with the same
            // arguments. It gets no property entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapPanPane");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapPanPane", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

            // MapZoomPane is registered exactly like MapPanPane: visible, with the
            // supporting-controls category and no property entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapZoomPane");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapZoomPane", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

            // MapLayerCollection gets only the hidden toolbox attribute.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapLayerCollection");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayerCollection", attribute);
            
            // ShapefileEnumerable is hidden with one Source entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ShapefileEnumerable");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileEnumerable", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileEnumerable", "Source", new DescriptionAttribute(global::SR.GetString("ShapefileEnumerable_Source_Property")), new DisplayNameAttribute("Source"));

            // Geocs is hidden and gets EllipsoidType and Ellipsoid entries, each with a
            // Geocs_-prefixed key.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.Geocs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Geocs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Geocs", "EllipsoidType", new DescriptionAttribute(global::SR.GetString("Geocs_EllipsoidType_Property")), new DisplayNameAttribute("EllipsoidType"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Geocs", "Ellipsoid", new DescriptionAttribute(global::SR.GetString("Geocs_Ellipsoid_Property")), new DisplayNameAttribute("Ellipsoid"));

            // CoordinateSystem is hidden and gets six entries. UnitType and Unit come first, then
            // Geocs, Projection, FalseEasting and FalseNorthing.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.CoordinateSystem");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", "UnitType", new DescriptionAttribute(global::SR.GetString("CoordinateSystem_UnitType_Property")), new DisplayNameAttribute("UnitType"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", "Unit", new DescriptionAttribute(global::SR.GetString("CoordinateSystem_Unit_Property")), new DisplayNameAttribute("Unit"));
            // Geocs and Projection here are property names on CoordinateSystem. They are
            // registered as members, separately from the type-level entries for the Geocs and
            // Projection types.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", "Geocs", new DescriptionAttribute(global::SR.GetString("CoordinateSystem_Geocs_Property")), new DisplayNameAttribute("Geocs"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", "Projection", new DescriptionAttribute(global::SR.GetString("CoordinateSystem_Projection_Property")), new DisplayNameAttribute("Projection"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", "FalseEasting", new DescriptionAttribute(global::SR.GetString("CoordinateSystem_FalseEasting_Property")), new DisplayNameAttribute("FalseEasting"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CoordinateSystem", "FalseNorthing", new DescriptionAttribute(global::SR.GetString("CoordinateSystem_FalseNorthing_Property")), new DisplayNameAttribute("FalseNorthing"));

            // MapLayerImportEventArgs is hidden and gets three entries: Action, Exception and
            // Progress.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapLayerImportEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayerImportEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayerImportEventArgs", "Action", new DescriptionAttribute(global::SR.GetString("MapLayerImportEventArgs_Action_Property")), new DisplayNameAttribute("Action"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayerImportEventArgs", "Exception", new DescriptionAttribute(global::SR.GetString("MapLayerImportEventArgs_Exception_Property")), new DisplayNameAttribute("Exception"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayerImportEventArgs", "Progress", new DescriptionAttribute(global::SR.GetString("MapLayerImportEventArgs_Progress_Property")), new DisplayNameAttribute("Progress"));

            // The import delegate gets only the hidden type-level attribute.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapLayerImportEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayerImportEventHandler", attribute);

            // MapElementHoverEventArgs is hidden with a single Element entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementHoverEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementHoverEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementHoverEventArgs", "Element", new DescriptionAttribute(global::SR.GetString("MapElementHoverEventArgs_Element_Property")), new DisplayNameAttribute("Element"));

            // The hover delegate is registered with type-level hiding only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementHoverEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementHoverEventHandler", attribute);

            // ProjectionUtil gets only a hidden toolbox attribute, with no property entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ProjectionUtil");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ProjectionUtil", attribute);


            // LinearUnitCollection is registered with type-level hiding only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.LinearUnitCollection");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LinearUnitCollection", attribute);

            // LinearUnitUtil, like ProjectionUtil, gets only the hidden type-level attribute.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.LinearUnitUtil");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LinearUnitUtil", attribute);


            // CylindricalEqualArea is hidden with StandardParallel and LongitudeOrigin entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.CylindricalEqualArea");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEqualArea", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEqualArea", "StandardParallel", new DescriptionAttribute(global::SR.GetString("CylindricalEqualArea_StandardParallel_Property")), new DisplayNameAttribute("StandardParallel"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEqualArea", "LongitudeOrigin", new DescriptionAttribute(global::SR.GetString("CylindricalEqualArea_LongitudeOrigin_Property")), new DisplayNameAttribute("LongitudeOrigin"));

            // UltraUnit is hidden and gets four entries: Name, Abbreviation, Size and
            // DisplaySubdivisions.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.UltraUnit");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.UltraUnit", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.UltraUnit", "Name", new DescriptionAttribute(global::SR.GetString("UltraUnit_Name_Property")), new DisplayNameAttribute("Name"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.UltraUnit", "Abbreviation", new DescriptionAttribute(global::SR.GetString("UltraUnit_Abbreviation_Property")), new DisplayNameAttribute("Abbreviation"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.UltraUnit", "Size", new DescriptionAttribute(global::SR.GetString("UltraUnit_Size_Property")), new DisplayNameAttribute("Size"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.UltraUnit", "DisplaySubdivisions", new DescriptionAttribute(global::SR.GetString("UltraUnit_DisplaySubdivisions_Property")), new DisplayNameAttribute("DisplaySubdivisions"));

            // MapColorSwatchPane is the next visible supporting control. It takes the same
            // visibility trace and category as MapNavigationPane, because the same resource key is
            // passed both times.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapColorSwatchPane");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

            // Fifteen MapColorSwatchPane properties are described, from LogicalParent to
            // LayerName, with no category attribute.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "Map", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_Map_Property")), new DisplayNameAttribute("Map"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "LabelMode", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_LabelMode_Property")), new DisplayNameAttribute("LabelMode"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "LabelFormatString", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_LabelFormatString_Property")), new DisplayNameAttribute("LabelFormatString"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "DisplayMode", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_DisplayMode_Property")), new DisplayNameAttribute("DisplayMode"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "ShadowOffset", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_ShadowOffset_Property")), new DisplayNameAttribute("ShadowOffset"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "CornerRadius", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_CornerRadius_Property")), new DisplayNameAttribute("CornerRadius"));
            // The style entries (LeaderStyle, SwatchStyle, ShadowStyle, TextStyle,
            // TextShadowStyle) each read their own MapColorSwatchPane_ key.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "LeaderStyle", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_LeaderStyle_Property")), new DisplayNameAttribute("LeaderStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "SwatchStyle", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_SwatchStyle_Property")), new DisplayNameAttribute("SwatchStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "ShadowStyle", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_ShadowStyle_Property")), new DisplayNameAttribute("ShadowStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "TextStyle", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_TextStyle_Property")), new DisplayNameAttribute("TextStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "TextShadowStyle", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_TextShadowStyle_Property")), new DisplayNameAttribute("TextShadowStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "ContentPresenter", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_ContentPresenter_Property")), new DisplayNameAttribute("ContentPresenter"));
            // Layer and LayerName are separate entries. This metadata does not link them.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "Layer", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_Layer_Property")), new DisplayNameAttribute("Layer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapColorSwatchPane", "LayerName", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPane_LayerName_Property")), new DisplayNameAttribute("LayerName"));


            // ValueScale is hidden and gets seven entries, covering the value range, auto-range
            // flag and value stops.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ValueScale");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "LogicalParent", new DescriptionAttribute(global::SR.GetString("ValueScale_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "Layer", new DescriptionAttribute(global::SR.GetString("ValueScale_Layer_Property")), new DisplayNameAttribute("Layer"));
            // MinimumValue and MaximumValue are only described here. The table adds no constraint
            // between them.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "MinimumValue", new DescriptionAttribute(global::SR.GetString("ValueScale_MinimumValue_Property")), new DisplayNameAttribute("MinimumValue"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "MaximumValue", new DescriptionAttribute(global::SR.GetString("ValueScale_MaximumValue_Property")), new DisplayNameAttribute("MaximumValue"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "IsAutoRange", new DescriptionAttribute(global::SR.GetString("ValueScale_IsAutoRange_Property")), new DisplayNameAttribute("IsAutoRange"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "ValueStops", new DescriptionAttribute(global::SR.GetString("ValueScale_ValueStops_Property")), new DisplayNameAttribute("ValueStops"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ValueScale", "ValueStopCount", new DescriptionAttribute(global::SR.GetString("ValueScale_ValueStopCount_Property")), new DisplayNameAttribute("ValueStopCount"));

            // MapLayersChangedEventArgs is hidden and gets OldLayers and NewLayers entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapLayersChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayersChangedEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayersChangedEventArgs", "OldLayers", new DescriptionAttribute(global::SR.GetString("MapLayersChangedEventArgs_OldLayers_Property")), new DisplayNameAttribute("OldLayers"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayersChangedEventArgs", "NewLayers", new DescriptionAttribute(global::SR.GetString("MapLayersChangedEventArgs_NewLayers_Property")), new DisplayNameAttribute("NewLayers"));

            // The layers-changed delegate gets type-level hiding only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapLayersChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayersChangedEventHandler", attribute);

            // MapBrushesChangedEventArgs is hidden with Brushes and CollectionChangedEventArgs
            // entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapBrushesChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapBrushesChangedEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapBrushesChangedEventArgs", "Brushes", new DescriptionAttribute(global::SR.GetString("MapBrushesChangedEventArgs_Brushes_Property")), new DisplayNameAttribute("Brushes"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapBrushesChangedEventArgs", "CollectionChangedEventArgs", new DescriptionAttribute(global::SR.GetString("MapBrushesChangedEventArgs_CollectionChangedEventArgs_Property")), new DisplayNameAttribute("CollectionChangedEventArgs"));

            // The brushes-changed delegate is registered with the hidden attribute only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapBrushesChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapBrushesChangedEventHandler", attribute);

            // ModifiedTransverseMercator is hidden with three entries: LongitudeOrigin,
            // LatitudeOrigin and ScaleFactor.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ModifiedTransverseMercator");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ModifiedTransverseMercator", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ModifiedTransverseMercator", "LongitudeOrigin", new DescriptionAttribute(global::SR.GetString("ModifiedTransverseMercator_LongitudeOrigin_Property")), new DisplayNameAttribute("LongitudeOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ModifiedTransverseMercator", "LatitudeOrigin", new DescriptionAttribute(global::SR.GetString("ModifiedTransverseMercator_LatitudeOrigin_Property")), new DisplayNameAttribute("LatitudeOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ModifiedTransverseMercator", "ScaleFactor", new DescriptionAttribute(global::SR.GetString("ModifiedTransverseMercator_ScaleFactor_Property")), new DisplayNameAttribute("ScaleFactor"));

            // DistributionScale gets only the hidden type-level attribute.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.DistributionScale");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.DistributionScale", attribute);


            // MapElementClickEventArgs is hidden with a single Element entry, like the hover and
            // render args.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementClickEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementClickEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementClickEventArgs", "Element", new DescriptionAttribute(global::SR.GetString("MapElementClickEventArgs_Element_Property")), new DisplayNameAttribute("Element"));

            // The click delegate is registered with type-level hiding only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementClickEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementClickEventHandler", attribute);

            // LogarithmicScale is hidden with one Base entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.LogarithmicScale");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LogarithmicScale", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LogarithmicScale", "Base", new DescriptionAttribute(global::SR.GetString("LogarithmicScale_Base_Property")), new DisplayNameAttribute("Base"));

            // ObliqueMercator is hidden and gets four entries: LatitudeOrigin, LongitudeOrigin,
            // ScaleFactor and Azimuth.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ObliqueMercator");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ObliqueMercator", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ObliqueMercator", "LatitudeOrigin", new DescriptionAttribute(global::SR.GetString("ObliqueMercator_LatitudeOrigin_Property")), new DisplayNameAttribute("LatitudeOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ObliqueMercator", "LongitudeOrigin", new DescriptionAttribute(global::SR.GetString("ObliqueMercator_LongitudeOrigin_Property")), new DisplayNameAttribute("LongitudeOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ObliqueMercator", "ScaleFactor", new DescriptionAttribute(global::SR.GetString("ObliqueMercator_ScaleFactor_Property")), new DisplayNameAttribute("ScaleFactor"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ObliqueMercator", "Azimuth", new DescriptionAttribute(global::SR.GetString("ObliqueMercator_Azimuth_Property")), new DisplayNameAttribute("Azimuth"));

            // MapThumbnailPane is visible and categorised with the supporting-controls resource,
            // like the other panes.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapThumbnailPane");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

            // Eight MapThumbnailPane entries follow, from ContentPresenter to DragCursor, none
            // with a category.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "ContentPresenter", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_ContentPresenter_Property")), new DisplayNameAttribute("ContentPresenter"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "Map", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_Map_Property")), new DisplayNameAttribute("Map"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "WorldBackground", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_WorldBackground_Property")), new DisplayNameAttribute("WorldBackground"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "WorldStyle", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_WorldStyle_Property")), new DisplayNameAttribute("WorldStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "WindowStyle", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_WindowStyle_Property")), new DisplayNameAttribute("WindowStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "PreviewStyle", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_PreviewStyle_Property")), new DisplayNameAttribute("PreviewStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapThumbnailPane", "DragCursor", new DescriptionAttribute(global::SR.GetString("MapThumbnailPane_DragCursor_Property")), new DisplayNameAttribute("DragCursor"));

            // MapValueScaleChangedEventArgs gets only the hidden type-level attribute, with no
            // property entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapValueScaleChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapValueScaleChangedEventArgs", attribute);


            // The value-scale delegate is registered with type-level hiding only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapValueScaleChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapValueScaleChangedEventHandler", attribute);

            // MapElementRenderEventArgs is hidden with one Element entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementRenderEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementRenderEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementRenderEventArgs", "Element", new DescriptionAttribute(global::SR.GetString("MapElementRenderEventArgs_Element_Property")), new DisplayNameAttribute("Element"));

            // The render delegate gets the hidden attribute only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapElementRenderEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapElementRenderEventHandler", attribute);

            // Here the mouse-button delegate is registered before its args class, the reverse of
            // the other pairs. Each block is self-contained, so the two entries do not depend on
            // each other.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapMouseButtonEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseButtonEventHandler", attribute);

            // MapMouseButtonEventArgs is hidden with Element and Position entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapMouseButtonEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseButtonEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseButtonEventArgs", "Element", new DescriptionAttribute(global::SR.GetString("MapMouseButtonEventArgs_Element_Property")), new DisplayNameAttribute("Element"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseButtonEventArgs", "Position", new DescriptionAttribute(global::SR.GetString("MapMouseButtonEventArgs_Position_Property")), new DisplayNameAttribute("Position"));

            // The mouse delegate again comes before its args class and gets type-level hiding
            // only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapMouseEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseEventHandler", attribute);

            // MapMouseEventArgs mirrors MapMouseButtonEventArgs, with Element and Position entries
            // under its own key prefix.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapMouseEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseEventArgs", "Element", new DescriptionAttribute(global::SR.GetString("MapMouseEventArgs_Element_Property")), new DisplayNameAttribute("Element"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapMouseEventArgs", "Position", new DescriptionAttribute(global::SR.GetString("MapMouseEventArgs_Position_Property")), new DisplayNameAttribute("Position"));

            // MapScalePane is the last visible supporting control. It uses the same resource key
            // for both visibility and category.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapScalePane");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, false, false, !string.IsNullOrEmpty(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", attribute,
                new ToolboxCategoryAttribute(global::SR.GetString("XamWebMapSupportingControlsAssetLibrary")));

            // Sixteen MapScalePane entries follow, from LogicalParent to ImperialUnits, with no
            // category attribute.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapScalePane_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "Map", new DescriptionAttribute(global::SR.GetString("MapScalePane_Map_Property")), new DisplayNameAttribute("Map"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "ContentPresenter", new DescriptionAttribute(global::SR.GetString("MapScalePane_ContentPresenter_Property")), new DisplayNameAttribute("ContentPresenter"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "PrimaryStyle", new DescriptionAttribute(global::SR.GetString("MapScalePane_PrimaryStyle_Property")), new DisplayNameAttribute("PrimaryStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "ShadowStyle", new DescriptionAttribute(global::SR.GetString("MapScalePane_ShadowStyle_Property")), new DisplayNameAttribute("ShadowStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "SecondaryStyle", new DescriptionAttribute(global::SR.GetString("MapScalePane_SecondaryStyle_Property")), new DisplayNameAttribute("SecondaryStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "TextStyle", new DescriptionAttribute(global::SR.GetString("MapScalePane_TextStyle_Property")), new DisplayNameAttribute("TextStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "TextShadowStyle", new DescriptionAttribute(global::SR.GetString("MapScalePane_TextShadowStyle_Property")), new DisplayNameAttribute("TextShadowStyle"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "CornerRadius", new DescriptionAttribute(global::SR.GetString("MapScalePane_CornerRadius_Property")), new DisplayNameAttribute("CornerRadius"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "ShadowOffset", new DescriptionAttribute(global::SR.GetString("MapScalePane_ShadowOffset_Property")), new DisplayNameAttribute("ShadowOffset"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "IsDisplaySubdivisions", new DescriptionAttribute(global::SR.GetString("MapScalePane_IsDisplaySubdivisions_Property")), new DisplayNameAttribute("IsDisplaySubdivisions"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "DisplayMode", new DescriptionAttribute(global::SR.GetString("MapScalePane_DisplayMode_Property")), new DisplayNameAttribute("DisplayMode"));
            // IsMetric and MetricUnits, then IsImperial and ImperialUnits, are described as
            // independent entries. The metadata does not tie each flag to its units property.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "IsMetric", new DescriptionAttribute(global::SR.GetString("MapScalePane_IsMetric_Property")), new DisplayNameAttribute("IsMetric"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "MetricUnits", new DescriptionAttribute(global::SR.GetString("MapScalePane_MetricUnits_Property")), new DisplayNameAttribute("MetricUnits"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "IsImperial", new DescriptionAttribute(global::SR.GetString("MapScalePane_IsImperial_Property")), new DisplayNameAttribute("IsImperial"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapScalePane", "ImperialUnits", new DescriptionAttribute(global::SR.GetString("MapScalePane_ImperialUnits_Property")), new DisplayNameAttribute("ImperialUnits"));

            // SurfaceElement is hidden and gets ActualZIndex, Polylines and WorldRect, the same
            // three names PathElement gets in a different order.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.SurfaceElement");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SurfaceElement", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SurfaceElement", "ActualZIndex", new DescriptionAttribute(global::SR.GetString("SurfaceElement_ActualZIndex_Property")), new DisplayNameAttribute("ActualZIndex"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SurfaceElement", "Polylines", new DescriptionAttribute(global::SR.GetString("SurfaceElement_Polylines_Property")), new DisplayNameAttribute("Polylines"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SurfaceElement", "WorldRect", new DescriptionAttribute(global::SR.GetString("SurfaceElement_WorldRect_Property")), new DisplayNameAttribute("WorldRect"));

            // MapLayer is hidden from the toolbox. Like XamMap, its property entries carry a
            // category, here built from MapLayer_Properties and the MapLayer type name.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapLayer");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", attribute);

            // 47 MapLayer entries run from LogicalParent to CanHaveDuplicateInnerLabels, and each
            // gets the same CreateCategory result. Adding a MapLayer property without that fourth
            // argument would leave it outside the group.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "LogicalParent", new DescriptionAttribute(global::SR.GetString("MapLayer_LogicalParent_Property")), new DisplayNameAttribute("LogicalParent"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Map", new DescriptionAttribute(global::SR.GetString("MapLayer_Map_Property")), new DisplayNameAttribute("Map"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Reader", new DescriptionAttribute(global::SR.GetString("MapLayer_Reader_Property")), new DisplayNameAttribute("Reader"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "WorldRect", new DescriptionAttribute(global::SR.GetString("MapLayer_WorldRect_Property")), new DisplayNameAttribute("WorldRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Elements", new DescriptionAttribute(global::SR.GetString("MapLayer_Elements_Property")), new DisplayNameAttribute("Elements"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "DataSource", new DescriptionAttribute(global::SR.GetString("MapLayer_DataSource_Property")), new DisplayNameAttribute("DataSource"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "DataMapping", new DescriptionAttribute(global::SR.GetString("MapLayer_DataMapping_Property")), new DisplayNameAttribute("DataMapping"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Resolution", new DescriptionAttribute(global::SR.GetString("MapLayer_Resolution_Property")), new DisplayNameAttribute("Resolution"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "AutoCalculateResolution", new DescriptionAttribute(global::SR.GetString("MapLayer_AutoCalculateResolution_Property")), new DisplayNameAttribute("AutoCalculateResolution"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "LayerName", new DescriptionAttribute(global::SR.GetString("MapLayer_LayerName_Property")), new DisplayNameAttribute("LayerName"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            // The selectable, clickable and sensitive flags appear as Actual and plain pairs,
            // mirroring the MapElement entries but with MapLayer_ keys.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ActualIsSelectable", new DescriptionAttribute(global::SR.GetString("MapLayer_ActualIsSelectable_Property")), new DisplayNameAttribute("ActualIsSelectable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "IsSelectable", new DescriptionAttribute(global::SR.GetString("MapLayer_IsSelectable_Property")), new DisplayNameAttribute("IsSelectable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ActualIsClickable", new DescriptionAttribute(global::SR.GetString("MapLayer_ActualIsClickable_Property")), new DisplayNameAttribute("ActualIsClickable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "IsClickable", new DescriptionAttribute(global::SR.GetString("MapLayer_IsClickable_Property")), new DisplayNameAttribute("IsClickable"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ActualIsSensitive", new DescriptionAttribute(global::SR.GetString("MapLayer_ActualIsSensitive_Property")), new DisplayNameAttribute("ActualIsSensitive"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "IsSensitive", new DescriptionAttribute(global::SR.GetString("MapLayer_IsSensitive_Property")), new DisplayNameAttribute("IsSensitive"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "IsVisible", new DescriptionAttribute(global::SR.GetString("MapLayer_IsVisible_Property")), new DisplayNameAttribute("IsVisible"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            // VisibleFromScale and VisibleToScale are described separately. No range rule between
            // them is expressed here.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "VisibleFromScale", new DescriptionAttribute(global::SR.GetString("MapLayer_VisibleFromScale_Property")), new DisplayNameAttribute("VisibleFromScale"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "VisibleToScale", new DescriptionAttribute(global::SR.GetString("MapLayer_VisibleToScale_Property")), new DisplayNameAttribute("VisibleToScale"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ValueScale", new DescriptionAttribute(global::SR.GetString("MapLayer_ValueScale_Property")), new DisplayNameAttribute("ValueScale"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ValueTemplate", new DescriptionAttribute(global::SR.GetString("MapLayer_ValueTemplate_Property")), new DisplayNameAttribute("ValueTemplate"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "SmartOverlap", new DescriptionAttribute(global::SR.GetString("MapLayer_SmartOverlap_Property")), new DisplayNameAttribute("SmartOverlap"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "SmartFade", new DescriptionAttribute(global::SR.GetString("MapLayer_SmartFade_Property")), new DisplayNameAttribute("SmartFade"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            // The symbol entries (ActualSymbolGeometry, SymbolGeometry, SymbolType, SymbolSize)
            // parallel those on SymbolElement. Here they use MapLayer_ keys and a category.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ActualSymbolGeometry", new DescriptionAttribute(global::SR.GetString("MapLayer_ActualSymbolGeometry_Property")), new DisplayNameAttribute("ActualSymbolGeometry"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "SymbolGeometry", new DescriptionAttribute(global::SR.GetString("MapLayer_SymbolGeometry_Property")), new DisplayNameAttribute("SymbolGeometry"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "SymbolType", new DescriptionAttribute(global::SR.GetString("MapLayer_SymbolType_Property")), new DisplayNameAttribute("SymbolType"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "SymbolSize", new DescriptionAttribute(global::SR.GetString("MapLayer_SymbolSize_Property")), new DisplayNameAttribute("SymbolSize"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Caption", new DescriptionAttribute(global::SR.GetString("MapLayer_Caption_Property")), new DisplayNameAttribute("Caption"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ToolTip", new DescriptionAttribute(global::SR.GetString("MapLayer_ToolTip_Property")), new DisplayNameAttribute("ToolTip"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            // The Brushes, fill, shadow and stroke entries describe layer-level settings. Unlike
            // MapElement, MapLayer has no Actual counterparts for these in this table.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Brushes", new DescriptionAttribute(global::SR.GetString("MapLayer_Brushes_Property")), new DisplayNameAttribute("Brushes"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "FillMode", new DescriptionAttribute(global::SR.GetString("MapLayer_FillMode_Property")), new DisplayNameAttribute("FillMode"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Fill", new DescriptionAttribute(global::SR.GetString("MapLayer_Fill_Property")), new DisplayNameAttribute("Fill"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ShadowFill", new DescriptionAttribute(global::SR.GetString("MapLayer_ShadowFill_Property")), new DisplayNameAttribute("ShadowFill"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "ShadowOffset", new DescriptionAttribute(global::SR.GetString("MapLayer_ShadowOffset_Property")), new DisplayNameAttribute("ShadowOffset"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "Stroke", new DescriptionAttribute(global::SR.GetString("MapLayer_Stroke_Property")), new DisplayNameAttribute("Stroke"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeDashArray", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeDashArray_Property")), new DisplayNameAttribute("StrokeDashArray"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeDashCap", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeDashCap_Property")), new DisplayNameAttribute("StrokeDashCap"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeDashOffset", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeDashOffset_Property")), new DisplayNameAttribute("StrokeDashOffset"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeEndLineCap", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeEndLineCap_Property")), new DisplayNameAttribute("StrokeEndLineCap"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeLineJoin", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeLineJoin_Property")), new DisplayNameAttribute("StrokeLineJoin"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeMiterLimit", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeMiterLimit_Property")), new DisplayNameAttribute("StrokeMiterLimit"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeStartLineCap", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeStartLineCap_Property")), new DisplayNameAttribute("StrokeStartLineCap"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "StrokeThickness", new DescriptionAttribute(global::SR.GetString("MapLayer_StrokeThickness_Property")), new DisplayNameAttribute("StrokeThickness"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "IsAutoWorldRect", new DescriptionAttribute(global::SR.GetString("MapLayer_IsAutoWorldRect_Property")), new DisplayNameAttribute("IsAutoWorldRect"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            // MinimumPathLength, MinimumLabellingSize and CanHaveDuplicateInnerLabels are the last
            // MapLayer entries.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "MinimumPathLength", new DescriptionAttribute(global::SR.GetString("MapLayer_MinimumPathLength_Property")), new DisplayNameAttribute("MinimumPathLength"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "MinimumLabellingSize", new DescriptionAttribute(global::SR.GetString("MapLayer_MinimumLabellingSize_Property")), new DisplayNameAttribute("MinimumLabellingSize"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapLayer", "CanHaveDuplicateInnerLabels", new DescriptionAttribute(global::SR.GetString("MapLayer_CanHaveDuplicateInnerLabels_Property")), new DisplayNameAttribute("CanHaveDuplicateInnerLabels"), DesignMetadataHelper.CreateCategory(global::SR.GetString("MapLayer_Properties"), "Synetors.Controls.Maps.MapLayer"));

            // Ellipsoid is hidden and gets four entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.Ellipsoid");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Ellipsoid", attribute);

            // The member names a, f, e2 and ep2 are used as they stand: for the member lookup, for
            // the resource keys such as Ellipsoid_a_Property, and as display names.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Ellipsoid", "a", new DescriptionAttribute(global::SR.GetString("Ellipsoid_a_Property")), new DisplayNameAttribute("a"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Ellipsoid", "f", new DescriptionAttribute(global::SR.GetString("Ellipsoid_f_Property")), new DisplayNameAttribute("f"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Ellipsoid", "e2", new DescriptionAttribute(global::SR.GetString("Ellipsoid_e2_Property")), new DisplayNameAttribute("e2"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.Ellipsoid", "ep2", new DescriptionAttribute(global::SR.GetString("Ellipsoid_ep2_Property")), new DisplayNameAttribute("ep2"));

            // EllipsoidUtil gets only the hidden type-level attribute.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.EllipsoidUtil");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.EllipsoidUtil", attribute);


            // SymbolElement is hidden and gets eight entries, pairing SymbolType, SymbolSize and
            // SymbolGeometry with their Actual forms, plus WorldRect and ActualZIndex.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.SymbolElement");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "WorldRect", new DescriptionAttribute(global::SR.GetString("SymbolElement_WorldRect_Property")), new DisplayNameAttribute("WorldRect"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "ActualZIndex", new DescriptionAttribute(global::SR.GetString("SymbolElement_ActualZIndex_Property")), new DisplayNameAttribute("ActualZIndex"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "SymbolType", new DescriptionAttribute(global::SR.GetString("SymbolElement_SymbolType_Property")), new DisplayNameAttribute("SymbolType"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "ActualSymbolType", new DescriptionAttribute(global::SR.GetString("SymbolElement_ActualSymbolType_Property")), new DisplayNameAttribute("ActualSymbolType"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "SymbolSize", new DescriptionAttribute(global::SR.GetString("SymbolElement_SymbolSize_Property")), new DisplayNameAttribute("SymbolSize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "ActualSymbolSize", new DescriptionAttribute(global::SR.GetString("SymbolElement_ActualSymbolSize_Property")), new DisplayNameAttribute("ActualSymbolSize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "SymbolGeometry", new DescriptionAttribute(global::SR.GetString("SymbolElement_SymbolGeometry_Property")), new DisplayNameAttribute("SymbolGeometry"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SymbolElement", "ActualSymbolGeometry", new DescriptionAttribute(global::SR.GetString("SymbolElement_ActualSymbolGeometry_Property")), new DisplayNameAttribute("ActualSymbolGeometry"));

            // MapPolyline gets only the hidden type-level attribute.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapPolyline");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapPolyline", attribute);


            // ShapeFileReader is hidden with one Uri entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ShapeFileReader");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapeFileReader", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapeFileReader", "Uri", new DescriptionAttribute(global::SR.GetString("ShapeFileReader_Uri_Property")), new DisplayNameAttribute("Uri"));

            // MapWindowRectChangedEventArgs is hidden and gets three entries: WindowRect,
            // WindowCenter and WindowScale.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapWindowRectChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWindowRectChangedEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWindowRectChangedEventArgs", "WindowRect", new DescriptionAttribute(global::SR.GetString("MapWindowRectChangedEventArgs_WindowRect_Property")), new DisplayNameAttribute("WindowRect"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWindowRectChangedEventArgs", "WindowCenter", new DescriptionAttribute(global::SR.GetString("MapWindowRectChangedEventArgs_WindowCenter_Property")), new DisplayNameAttribute("WindowCenter"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWindowRectChangedEventArgs", "WindowScale", new DescriptionAttribute(global::SR.GetString("MapWindowRectChangedEventArgs_WindowScale_Property")), new DisplayNameAttribute("WindowScale"));

            // The window-rect delegate is registered with type-level hiding only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapWindowRectChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapWindowRectChangedEventHandler", attribute);

            // MapRectChangedEventArgs is hidden with a single Rect entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapRectChangedEventArgs");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapRectChangedEventArgs", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapRectChangedEventArgs", "Rect", new DescriptionAttribute(global::SR.GetString("MapRectChangedEventArgs_Rect_Property")), new DisplayNameAttribute("Rect"));

            // The rect-changed delegate gets the hidden attribute only.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapRectChangedEventHandler");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapRectChangedEventHandler", attribute);


            // CylindricalEquidistant is hidden and gets three entries: Radius, CentralMeridian and
            // StandardParallel.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.CylindricalEquidistant");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEquidistant", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEquidistant", "Radius", new DescriptionAttribute(global::SR.GetString("CylindricalEquidistant_Radius_Property")), new DisplayNameAttribute("Radius"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEquidistant", "CentralMeridian", new DescriptionAttribute(global::SR.GetString("CylindricalEquidistant_CentralMeridian_Property")), new DisplayNameAttribute("CentralMeridian"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.CylindricalEquidistant", "StandardParallel", new DescriptionAttribute(global::SR.GetString("CylindricalEquidistant_StandardParallel_Property")), new DisplayNameAttribute("StandardParallel"));

            // ShapefileRow is hidden and gets five entries: Type, Origin, Bounds, PointCollections
            // and Attributes.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.ShapefileRow");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileRow", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileRow", "Type", new DescriptionAttribute(global::SR.GetString("ShapefileRow_Type_Property")), new DisplayNameAttribute("Type"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileRow", "Origin", new DescriptionAttribute(global::SR.GetString("ShapefileRow_Origin_Property")), new DisplayNameAttribute("Origin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileRow", "Bounds", new DescriptionAttribute(global::SR.GetString("ShapefileRow_Bounds_Property")), new DisplayNameAttribute("Bounds"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileRow", "PointCollections", new DescriptionAttribute(global::SR.GetString("ShapefileRow_PointCollections_Property")), new DisplayNameAttribute("PointCollections"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.ShapefileRow", "Attributes", new DescriptionAttribute(global::SR.GetString("ShapefileRow_Attributes_Property")), new DisplayNameAttribute("Attributes"));

            // TransverseMercator is hidden and gets four entries, starting with Zone.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.TransverseMercator");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TransverseMercator", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TransverseMercator", "Zone", new DescriptionAttribute(global::SR.GetString("TransverseMercator_Zone_Property")), new DisplayNameAttribute("Zone"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TransverseMercator", "CentralMeridian", new DescriptionAttribute(global::SR.GetString("TransverseMercator_CentralMeridian_Property")), new DisplayNameAttribute("CentralMeridian"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TransverseMercator", "LatitudeOrigin", new DescriptionAttribute(global::SR.GetString("TransverseMercator_LatitudeOrigin_Property")), new DisplayNameAttribute("LatitudeOrigin"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.TransverseMercator", "ScaleFactor", new DescriptionAttribute(global::SR.GetString("TransverseMercator_ScaleFactor_Property")), new DisplayNameAttribute("ScaleFactor"));

            // SphericalMercator is hidden with a single CentralMeridian entry.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.SphericalMercator");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SphericalMercator", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.SphericalMercator", "CentralMeridian", new DescriptionAttribute(global::SR.GetString("SphericalMercator_CentralMeridian_Property")), new DisplayNameAttribute("CentralMeridian"));

            // LinearScale gets only the hidden type-level attribute, like DistributionScale.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.LinearScale");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.LinearScale", attribute);


            // The automation peer types live in a nested namespace. They are looked up by their
            // full dotted names the same way and are hidden from the toolbox.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.AutomationPeers.XamMapAutomationPeer");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.XamMapAutomationPeer", attribute);
            // The second AddTelemetryAttributes call. Here someTypeInTheAssembly holds the
            // XamMapAutomationPeer type found just above, so the helper receives that peer type
            // instead of XamMap.
            Utility.AddTelemetryAttributes(builder, someTypeInTheAssembly);

            // MapThumbnailPaneAutomationPeer is hidden and gets DockPosition, CanMove, CanResize
            // and CanRotate entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer", "DockPosition", new DescriptionAttribute(global::SR.GetString("MapThumbnailPaneAutomationPeer_DockPosition_Property")), new DisplayNameAttribute("DockPosition"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer", "CanMove", new DescriptionAttribute(global::SR.GetString("MapThumbnailPaneAutomationPeer_CanMove_Property")), new DisplayNameAttribute("CanMove"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer", "CanResize", new DescriptionAttribute(global::SR.GetString("MapThumbnailPaneAutomationPeer_CanResize_Property")), new DisplayNameAttribute("CanResize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapThumbnailPaneAutomationPeer", "CanRotate", new DescriptionAttribute(global::SR.GetString("MapThumbnailPaneAutomationPeer_CanRotate_Property")), new DisplayNameAttribute("CanRotate"));

            // MapScalePaneAutomationPeer gets the same four entries as the thumbnail peer, each
            // under its own key prefix.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer", "DockPosition", new DescriptionAttribute(global::SR.GetString("MapScalePaneAutomationPeer_DockPosition_Property")), new DisplayNameAttribute("DockPosition"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer", "CanMove", new DescriptionAttribute(global::SR.GetString("MapScalePaneAutomationPeer_CanMove_Property")), new DisplayNameAttribute("CanMove"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer", "CanResize", new DescriptionAttribute(global::SR.GetString("MapScalePaneAutomationPeer_CanResize_Property")), new DisplayNameAttribute("CanResize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapScalePaneAutomationPeer", "CanRotate", new DescriptionAttribute(global::SR.GetString("MapScalePaneAutomationPeer_CanRotate_Property")), new DisplayNameAttribute("CanRotate"));

            // MapNavigationPaneAutomationPeer repeats the four-entry peer pattern.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer", "DockPosition", new DescriptionAttribute(global::SR.GetString("MapNavigationPaneAutomationPeer_DockPosition_Property")), new DisplayNameAttribute("DockPosition"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer", "CanMove", new DescriptionAttribute(global::SR.GetString("MapNavigationPaneAutomationPeer_CanMove_Property")), new DisplayNameAttribute("CanMove"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer", "CanResize", new DescriptionAttribute(global::SR.GetString("MapNavigationPaneAutomationPeer_CanResize_Property")), new DisplayNameAttribute("CanResize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapNavigationPaneAutomationPeer", "CanRotate", new DescriptionAttribute(global::SR.GetString("MapNavigationPaneAutomationPeer_CanRotate_Property")), new DisplayNameAttribute("CanRotate"));

            // MapColorSwatchPaneAutomationPeer is the last peer and uses the same four entries.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer", "DockPosition", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPaneAutomationPeer_DockPosition_Property")), new DisplayNameAttribute("DockPosition"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer", "CanMove", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPaneAutomationPeer_CanMove_Property")), new DisplayNameAttribute("CanMove"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer", "CanResize", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPaneAutomationPeer_CanResize_Property")), new DisplayNameAttribute("CanResize"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.AutomationPeers.MapColorSwatchPaneAutomationPeer", "CanRotate", new DescriptionAttribute(global::SR.GetString("MapColorSwatchPaneAutomationPeer_CanRotate_Property")), new DisplayNameAttribute("CanRotate"));

            // MapSRProvider is hidden and gets eight entries. Each names a navigation action, from
            // ZoomIn to FitWindow.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.MapSRProvider");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "ZoomIn", new DescriptionAttribute(global::SR.GetString("MapSRProvider_ZoomIn_Property")), new DisplayNameAttribute("ZoomIn"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "ZoomOut", new DescriptionAttribute(global::SR.GetString("MapSRProvider_ZoomOut_Property")), new DisplayNameAttribute("ZoomOut"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "PanNorth", new DescriptionAttribute(global::SR.GetString("MapSRProvider_PanNorth_Property")), new DisplayNameAttribute("PanNorth"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "PanWest", new DescriptionAttribute(global::SR.GetString("MapSRProvider_PanWest_Property")), new DisplayNameAttribute("PanWest"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "PanSouth", new DescriptionAttribute(global::SR.GetString("MapSRProvider_PanSouth_Property")), new DisplayNameAttribute("PanSouth"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "PanEast", new DescriptionAttribute(global::SR.GetString("MapSRProvider_PanEast_Property")), new DisplayNameAttribute("PanEast"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "Back", new DescriptionAttribute(global::SR.GetString("MapSRProvider_Back_Property")), new DisplayNameAttribute("Back"));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.MapSRProvider", "FitWindow", new DescriptionAttribute(global::SR.GetString("MapSRProvider_FitWindow_Property")), new DisplayNameAttribute("FitWindow"));

            // DesignServices is hidden with one IsInDesignModeStatic entry. It is the last type
            // registered.
            someTypeInTheAssembly = assembly.GetType("Synetors.Controls.Maps.DesignServices");
            attribute = ConstructToolboxBrowsableAttribute(isVS, supportsToolboxBrowsableBehavior, true, false, !string.IsNullOrEmpty(""));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.DesignServices", attribute);

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Maps.DesignServices", "IsInDesignModeStatic", new DescriptionAttribute(global::SR.GetString("DesignServices_IsInDesignModeStatic_Property")), new DisplayNameAttribute("IsInDesignModeStatic"));

            // Converts everything collected in this call into the AttributeTable returned to the
            // host. Any registration placed after this line would not appear, and each getter call
            // returns a separate table built from a separate builder.
            return builder.CreateTable();
          }
        }
    }
}
