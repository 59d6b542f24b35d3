/*
 * Builds the design-time attribute table for the radial menu control family and registers the
 * smart-tag panels used to edit those controls on the design surface. A designer reads
 * AttributeTable. That getter first checks whether it runs inside devenv.exe and whether the
 * ToolboxBrowsableBehavior enum exists. Then, for each listed type, it adds a toolbox-visibility
 * attribute plus description, display-name and category metadata for each property. It finishes by
 * calling AddCustomAttributes, which attaches collection item types and design features and
 * registers smart-tag layouts whose actions create model items. The OneNote action builds a nested
 * tree of color items inside one editing scope.
 */
using System;
using System.ComponentModel;
using Synetors.Controls.Menus;
using Synetors.Windows.Design.SmartTagFramework;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using System.Linq;
using Synetors.Windows.Design;
using System.Diagnostics;

namespace Synetors.Controls.Menus.XamRadialMenuDesign
{
    /// <summary>
    /// Implements IProvideAttributeTable, so the design host obtains all metadata through the
    /// AttributeTable getter. The static members below are shared by that getter, by
    /// AddCustomAttributes and by the smart-tag callbacks, and none of them needs an instance.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Identifiers for the menu types, resolved once when the class is first used, from short
        /// names passed to DesignTimeUtilities.GetSynetorsXamlType. They key the smart-tag
        /// registrations and are the types ModelFactory.CreateItem builds for the add-item actions
        /// and the OneNote color tree. A renamed control type therefore has to be renamed here as
        /// well.
        /// </summary>
        internal static TypeIdentifier RadialMenuItemBaseType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("RadialMenuItemBase");
        internal static TypeIdentifier RadialMenuColorWellType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("RadialMenuColorWell");
        internal static TypeIdentifier RadialMenuItemType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("RadialMenuItem");
        internal static TypeIdentifier RadialMenuColorItemType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("RadialMenuColorItem");
        internal static TypeIdentifier RadialMenuNumericItemType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("RadialMenuNumericItem");
        internal static TypeIdentifier RadialMenuNumericGaugeType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("RadialMenuNumericGauge");
        internal static TypeIdentifier XamRadialMenuType = Synetors.Windows.Design.DesignTimeUtilities.GetSynetorsXamlType("XamRadialMenu");

        /// <summary>
        /// Underlying numbers for three ToolboxBrowsableBehavior members, used only by
        /// ConstructToolboxBrowsableAttribute. The enum is reached only through reflection, so its
        /// values are built from these bytes with Enum.ToObject rather than from named members. The
        /// number each field holds must match the enum member its name refers to, or the wrong
        /// behavior is produced.
        /// </summary>
        private static byte _toolBoxBrowsableBehaviur_AddedByDefault = (byte)0;
        private static byte _toolBoxBrowsableBehavior_CanBeAdded = (byte)1;
        private static byte _toolBoxBrowsableBehaviur_Disabled = (byte)2;
        /// <summary>
        /// Searches the exported types of the assembly that defines ToolboxBrowsableAttribute for
        /// one with the simple name ToolboxBrowsableBehavior. FirstOrDefault yields null when no
        /// such type is exported. The AttributeTable getter turns that null into a false flag,
        /// which sends ConstructToolboxBrowsableAttribute down the plain Yes/No path instead of the
        /// enum path.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");

        /// <summary>
        /// Builds a NewItemTypesAttribute from full type names, resolving each one in
        /// DesignMetadataHelper.MainAssembly. The result array keeps the argument order, one slot
        /// per name. Assembly.GetType returns null for a name it cannot find, so an unknown name
        /// leaves a null slot instead of throwing at this point. Called with no names, it produces
        /// an attribute over an empty array.
        /// </summary>
        internal static NewItemTypesAttribute CreateNewItemTypes(params string[] controlTypes)
        {
            var newItemTypes = new System.Type[controlTypes.Length];

            for (int i = 0; i < newItemTypes.Length; i++)
            {
                // Resolution goes through DesignMetadataHelper.MainAssembly rather than the
                // assembly the AttributeTable getter inspects, so the names passed in must exist
                // in that assembly.
                newItemTypes[i] = DesignMetadataHelper.MainAssembly.GetType(controlTypes[i]);
            }

            return new NewItemTypesAttribute(newItemTypes);
        }

        /// <summary>
        /// Adds the attributes that are more than plain property descriptions: NewItemTypes for the
        /// Items collections, the alternate-content marker for CenterButtonContent, and
        /// FeatureAttributes that attach initializers, adorners, value providers and context menus.
        /// It also registers a smart-tag layout for each menu type. The AttributeTable getter calls
        /// it last, on the same builder, so these attributes sit beside the descriptions already
        /// added for the same properties.
        /// </summary>
        private void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // Control specific                                      
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "Items",
                                                                CreateNewItemTypes("Synetors.Controls.Menus.RadialMenuItemBase"));

            // RadialMenuItem gets the same Items item-type list as XamRadialMenu, because both
            // hold nested entries. In both cases RadialMenuItemBase is the type offered when a new
            // entry is added to the collection.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "Items",
                                                                CreateNewItemTypes("Synetors.Controls.Menus.RadialMenuItemBase"));

            // Flags CenterButtonContent as an alternate content property for the designer. The
            // same property also receives its description and category in the AttributeTable
            // getter.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonContent",
                                                                new AlternateContentPropertyAttribute());

            // Three features for the menu itself: a default initializer, an adorner provider and a
            // design-mode value provider. Each FeatureAttribute names a class that the design host
            // uses for XamRadialMenu. The smart-tag adorner and the context menu for the menu are
            // attached separately, in the block further down.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", new FeatureAttribute(typeof(XamRadialMenuDefaultInitializer)));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", new FeatureAttribute(typeof(XamRadialMenuAdornerProvider)));
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", new FeatureAttribute(typeof(XamRadialMenuDesignModeValueProvider)));


            // Shared body for every add-item smart-tag method. The argument e supplies the editing
            // context and the selected ModelItem, and itemType picks what to create. The new item
            // is created with CreateOptions.InitializeDefaults, so default initializers registered
            // as features can populate it. It is then appended to the selected item's Items
            // collection, so every type whose smart tag uses this action must expose Items.
            Action<ActionListExecuteInfo, TypeIdentifier> addItem = (e, itemType) =>
            {
                var item = ModelFactory.CreateItem(e.Context, itemType, CreateOptions.InitializeDefaults);
                // Appends at the end of Items. No explicit ModelEditingScope is opened here,
                // unlike AddColorCategoryOneNote, which groups its additions under a single scope.
                e.ModelItem.Properties["Items"].Collection.Add(item);
            };

            // Builds the actions group shared by the menu and by the item types that can hold
            // children. Five methods call addItem, each with a different item type, and the sixth
            // runs AddColorCategoryOneNote. Because the group lives in one delegate, a new add
            // action placed here appears on all of those smart tags at once.
            Action<ActionListBuilder> addItemActions = b =>
            {
                // Each label comes from a resource string. The lambdas read the static
                // TypeIdentifier fields when the action runs, not when the group is built.
                b.StartGroup(SR.GetString("SmartTag_Group_Actions"), true)
                    .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuItem"), e => addItem(e, RadialMenuItemType))
                    .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuColorItem"), e => addItem(e, RadialMenuColorItemType))
                    .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuColorWell"), e => addItem(e, RadialMenuColorWellType))
                    .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuNumericItem"), e => addItem(e, RadialMenuNumericItemType))
                    .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuNumericGauge"), e => addItem(e, RadialMenuNumericGaugeType))
                    .AddMethod(SR.GetString("SmartTag_Method_Add_OneNoteColorCategories"), e => AddColorCategoryOneNote(e));
            };

            // Check-related properties, added only for the item types that own them:
            // RadialMenuItem, RadialMenuNumericItem and RadialMenuColorItem. The property names
            // are plain strings and are not checked against those types here.
            Action<ActionListBuilder> addCheckItems = b =>
            {
                b.StartGroup(SR.GetString("SmartTag_Group_Check"), true)
                    .AddProperty("CheckBehavior", "IsChecked", "GroupName");
            };

            // WedgeIndex and WedgeSpan, added to every item smart tag but not to the menu's own.
            // StartGroup receives false as its second argument here and for the Animations group;
            // every other group passes true.
            Action<ActionListBuilder> addLayoutItems = b =>
            {
                b.StartGroup(SR.GetString("SmartTag_Group_Layout"), false)
                    .AddProperty("WedgeIndex", "WedgeSpan");
            };

            // Smart tag for the menu. The group calls run in this order on the builder b: common
            // properties, then the shared add-item actions, then the animation durations. The menu
            // gets neither the check group nor the layout group.
            SmartTagAdornerProvider.Register(XamRadialMenuType, b =>
            {
                b.Title = SR.GetString("SmartTag_Title_XamRadialMenu");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("MinWedgeCount", "RotationInDegrees", "RotationAsPercentageOfWedge", "IsOpen", "Visibility");
                addItemActions(b);
                b.StartGroup(SR.GetString("SmartTag_Group_Animations"), false)
                    .AddProperty("MenuItemOpenCloseAnimationDuration", "MenuOpenCloseAnimationDuration");
            });

            // RadialMenuItem, RadialMenuNumericItem and RadialMenuColorItem share one shape: a
            // common group, then the check, actions and layout groups. Only the common group's
            // property list differs between them, adding Value or Color next to Header and
            // ChildItemPlacement.
            SmartTagAdornerProvider.Register(RadialMenuItemType, b =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuItem");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Header", "ChildItemPlacement");
                addCheckItems(b);
                addItemActions(b);
                addLayoutItems(b);
            });

            // Same group sequence as RadialMenuItem, with Value added to the common properties.
            SmartTagAdornerProvider.Register(RadialMenuNumericItemType, b =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuNumericItem");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Header", "Value", "ChildItemPlacement");
                addCheckItems(b);
                addItemActions(b);
                addLayoutItems(b);
            });

            // Same group sequence again, with Color in the common properties. The OneNote tree
            // built by CreateColorCategory sets these same Header, Color and ChildItemPlacement
            // properties on the items it creates.
            SmartTagAdornerProvider.Register(RadialMenuColorItemType, b =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuColorItem");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Header", "Color", "ChildItemPlacement");
                addCheckItems(b);
                addItemActions(b);
                addLayoutItems(b);
            });

            // The gauge gets no check group and no add-item actions, only its own value properties
            // and the layout group, so its smart tag offers no way to add children.
            SmartTagAdornerProvider.Register(RadialMenuNumericGaugeType, b =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuNumericGauge");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Ticks", "Value", "SmallIncrement", "ReserveFirstSlice");
                addLayoutItems(b);
            });

            // The color well's smart tag has a single add method, which nests another color well
            // through addItem, in place of the full actions group. This matches the
            // well-inside-well shape that CreateColorCategory builds.
            SmartTagAdornerProvider.Register(RadialMenuColorWellType, b =>
            {
                b.Title = SR.GetString("SmartTag_Title_RadialMenuColorWell");
                b.StartGroup(SR.GetString("SmartTag_Group_Common"), true)
                    .AddProperty("Color")
                    .AddMethod(SR.GetString("SmartTag_Method_Add_RadialMenuColorWell"), e => addItem(e, RadialMenuColorWellType));
                addLayoutItems(b);
            });


            // Each type registered above with SmartTagAdornerProvider.Register also receives
            // SmartTagAdornerProvider as a feature in the blocks from here on. A type added to the
            // registrations above would follow the same pattern with a matching feature entry
            // here.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu",
                new FeatureAttribute(typeof(RadialMenuContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // RadialMenuItem shares the menu's context menu provider and adds its own default
            // initializer. The addItem action reaches that initializer through
            // CreateOptions.InitializeDefaults when it creates a RadialMenuItem.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem",
                new FeatureAttribute(typeof(RadialMenuItemDefaultInitializer)),
                new FeatureAttribute(typeof(RadialMenuContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // Numeric items and color items get only the smart-tag adorner. No initializer,
            // context menu or value provider is attached to them here.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericItem",
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItem",
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // The gauge uses SmartTagContextMenuProvider rather than
            // RadialMenuContextMenuProvider. It also gets its own value provider and default
            // initializer.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge",
                new FeatureAttribute(typeof(RadialMenuNumericGaugeDesignModeValueProvider)),
                new FeatureAttribute(typeof(RadialMenuNumericGaugeDefaultInitializer)),
                new FeatureAttribute(typeof(SmartTagContextMenuProvider)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));

            // The color well gets its own value provider and default initializer but no context
            // menu provider.
            DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorWell",
                new FeatureAttribute(typeof(RadialMenuColorWellDesignModeValueProvider)),
                new FeatureAttribute(typeof(RadialMenuColorWellDefaultInitializer)),
                new FeatureAttribute(typeof(SmartTagAdornerProvider)));
        }

        /// <summary>
        /// Smart-tag action that appends three radio-style color categories to the selected item's
        /// Items, in the order fill, font, highlight. All three are built inside one
        /// ModelEditingScope, so Complete commits the additions together. The scope's description
        /// comes from the OneNote_UndoDescription resource.
        /// </summary>
        internal static void AddColorCategoryOneNote(ActionListExecuteInfo e)
        {
            // If a step throws before Complete, leaving the using block disposes a scope that was
            // never completed, which reverts the edits made in it. A partially built set of
            // categories is therefore not left in the model.
            using (ModelEditingScope writer = e.ModelItem.BeginEdit(SR.GetString("OneNote_UndoDescription")))
            {
                // Fill is added unchecked, while Font and Highlight are added checked.
                // CreateColorCategory copies this flag into each category's IsChecked.
                AddColorCategoryFill(e, false);
                AddColorCategoryFont(e, true);
                AddColorCategoryHighlight(e, true);
                // Commits the scope; without this call the using block would dispose it
                // uncompleted.
                writer.Complete();
            }
        }

        /// <summary>
        /// Adds the fill category, with its header from the OneNote_Category_Fill resource and its
        /// own Color set to "Aqua". It passes five rows of eight tokens each. Each row becomes one
        /// color well holding eight nested wells, so this call adds 1 + 5 + 40 = 46 model items
        /// under the target's Items.
        /// </summary>
        private static void AddColorCategoryFill(ActionListExecuteInfo e, bool isChecked)
        {
            // The arguments after isChecked are the params rows. Tokens must be separated by
            // spaces, because CreateColorCategory splits on the space character only; a tab would
            // not separate two tokens.
            var categoryItem = CreateColorCategory(e, SR.GetString("OneNote_Category_Fill"), "Aqua", isChecked,
                "#FFEB9C Yellow #AC4D25 #D16227 #EB7C23 #F6901E #FFC000 #FFD55F",
                "#F6A2A4 #FFC6CD #E8158D Fuchsia #630331 Maroon #C00000 Red",
                "#C6EFCE Lime #1D421E #1D5A2D #1D5A2D Green #00B050 #92D050",
                "#C5F7FF #7030A0 Purple #002060 Blue #0070C0 #00B0F0 Aqua",
                "White Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0");

            // The category goes into the Items collection of whatever item the smart tag was
            // opened on, so that item must expose Items.
            e.ModelItem.Properties["Items"].Collection.Add(categoryItem);
        }

        /// <summary>
        /// Highlight category with its own Color set to "Yellow". Each of its five rows starts with
        /// a named color, and that first token becomes the row's outer well color.
        /// </summary>
        private static void AddColorCategoryHighlight(ActionListExecuteInfo e, bool isChecked)
        {
            var categoryItem = CreateColorCategory(e, SR.GetString("OneNote_Category_Highlight"), "Yellow", isChecked,
                "Yellow #AC4D25 #D16227 #EB7C23 #F6901E #FFC000 #FFD55F #FFEB9C",
                "Red #F6A2A4 #FFC7CE #E8158D Fuchsia #630331 Maroon #C00000",
                "Lime #1D421E #1D5A2D #1D5A2D Green #00B050 #92D050 #C6EFCE",
                "Aqua #C5F7FF #7030A0 Purple #002060 Blue #0070C0 #00B0F0",
                "White Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0");

            e.ModelItem.Properties["Items"].Collection.Add(categoryItem);
        }

        /// <summary>
        /// Font category with its own Color set to "Black". It has the same five-by-eight row shape
        /// as the other two categories, giving the same 46 items.
        /// </summary>
        private static void AddColorCategoryFont(ActionListExecuteInfo e, bool isChecked)
        {
            var categoryItem = CreateColorCategory(e, SR.GetString("OneNote_Category_Font"), "Black", isChecked,
                "#F6901E #FFC000 #FFD55F #FFEB9C Yellow #AC4D25 #D16227 #EB7C23",
                "#C00000 Red #F6A2A4 #FFC7CE #E8158D Purple #630331 Maroon",
                "Green #00B050 #92D050 #C6EECE Lime #1D421E #1D5A2D #1D5A2D",
                "#002060 Blue #0070C0 #00B0F0 Aqua #C5F7FF #7030A0 Purple",
                "Black #323232 #646464 #969696 #B9B9B9 #D7D7D7 #F0F0F0 White");

            e.ModelItem.Properties["Items"].Collection.Add(categoryItem);
        }

        /// <summary>
        /// Creates one RadialMenuColorItem set up as a radio-style category and fills it from
        /// childColorArray. Each string is one row of space-separated color tokens. A row yields a
        /// RadialMenuColorWell whose Color is the row's first token and whose Items hold one well
        /// per token, the first token included. The item is returned unattached; callers add it to
        /// a collection inside their editing scope.
        /// </summary>
        private static ModelItem CreateColorCategory(ActionListExecuteInfo e, string header, string categoryColor, bool isChecked, params string[] childColorArray)
        {
            // Created without CreateOptions.InitializeDefaults, unlike addItem, so default
            // initializers do not run for this item or for the wells below it. Every property the
            // tree needs is therefore set explicitly here.
            var categoryItem = ModelFactory.CreateItem(e.Context, RadialMenuColorItemType);

            categoryItem.Properties["Header"].SetValue(header);
            categoryItem.Properties["Color"].SetValue(categoryColor);
            // Color, CheckBehavior and ChildItemPlacement are set from strings rather than typed
            // values, so each string must be text the target property accepts.
            categoryItem.Properties["CheckBehavior"].SetValue("RadioButton");
            categoryItem.Properties["ChildItemPlacement"].SetValue("AsSiblingsWhenChecked");
            // Apart from header and color, IsChecked is the only value that differs between
            // categories. It comes straight from the caller.
            categoryItem.Properties["IsChecked"].SetValue(isChecked);

            foreach (string colorRow in childColorArray)
            {
                // Splits on single spaces and drops empty entries, so repeated or trailing spaces
                // add no tokens. For example, the row "White Black #323232 #646464 #969696 #B9B9B9
                // #D7D7D7 #F0F0F0" gives eight tokens. An empty row, or one made only of spaces,
                // gives none.
                var colors = colorRow.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // One outer well is created per row, even when the row has no tokens.
                var childItem = ModelFactory.CreateItem(e.Context, RadialMenuColorWellType);
                // FirstOrDefault gives the row's first token, "White" in the example. For a row
                // with no tokens it yields null, which is then set as the Color value, and the
                // loop below adds no children.
                childItem.Properties["Color"].SetValue(colors.FirstOrDefault());
                var colorItems = childItem.Properties["Items"].Collection;
                // Every token gets its own nested well, including the one just used for the outer
                // well. Duplicates within a row are kept, so a token listed twice produces two
                // wells. For the example row the outer well ends up with eight children, the first
                // of them also "White".
                foreach (var child_color in colors)
                {
                    var colorItem = ModelFactory.CreateItem(e.Context, RadialMenuColorWellType);
                    colorItem.Properties["Color"].SetValue(child_color);
                    colorItems.Add(colorItem);
                }
                // Row wells are appended in argument order, so the first row string becomes the
                // category's first child.
                categoryItem.Properties["Items"].Collection.Add(childItem);
            }
            return categoryItem;
        }

        /// <summary>
        /// Chooses the toolbox-visibility attribute for one type from five flags. Inside devenv.exe
        /// with the enum available, it builds ToolboxBrowsableAttribute from an enum value:
        /// CanBeAdded when hidden but addable by hand, Disabled when hidden, AddedByDefault
        /// otherwise. Inside devenv.exe without the enum, it falls back to No or Yes from
        /// hideFromToolbox. Outside devenv.exe only shouldAddIfNotVS counts. For example, (true,
        /// true, true, false, x) yields behavior value 2, while (false, any, any, any, true) yields
        /// Yes.
        /// </summary>
        private static Attribute ConstructToolboxBrowsableAttribute(bool isVS, bool supportsToolboxBrowsableBehavior, bool hideFromToolbox, bool couldBeAddedToToolboxManually, bool shouldAddIfNotVS)
        {
            Attribute toolboxBrowsingAttribute = null;
            object behavior = null;

            // The enum path needs both conditions. With supportsToolboxBrowsableBehavior true but
            // outside devenv.exe, the call falls through to the shouldAddIfNotVS branch.
            if (supportsToolboxBrowsableBehavior && isVS)
            {
                // CanBeAdded is tested before the plain hidden case, because both have
                // hideFromToolbox true and only couldBeAddedToToolboxManually tells them apart.
                // With the two tests swapped, the CanBeAdded case could never be reached.
                if (hideFromToolbox && couldBeAddedToToolboxManually)
                {
                    behavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
                }
                else if (hideFromToolbox)
                {
                    // Reached for hidden types that cannot be added by hand. The AttributeTable
                    // getter requests this combination (true, false) for every type except
                    // XamRadialMenu.
                    behavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
                }
                else
                {
                    // Only hideFromToolbox false lands here; couldBeAddedToToolboxManually is
                    // ignored on this path.
                    behavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
                }

                if (behavior != null)
                {
                    // Activator.CreateInstance picks the ToolboxBrowsableAttribute constructor
                    // that accepts the boxed enum value. If the attribute type offers no such
                    // constructor, it throws MissingMethodException.
                    toolboxBrowsingAttribute = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), behavior);
                }
            }
            else if (isVS)
            {
                // Uses the static No and Yes instances of ToolboxBrowsableAttribute;
                // couldBeAddedToToolboxManually has no effect on this path.
                toolboxBrowsingAttribute = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
            }
            else
            {
                // Outside devenv.exe only shouldAddIfNotVS decides, and hideFromToolbox is not
                // consulted. For XamRadialMenu the outcome therefore depends on whether the
                // XamRadialMenuAssetLibrary resource string is non-empty.
                toolboxBrowsingAttribute = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
            }

            return toolboxBrowsingAttribute;
        }

        /// <summary>
        /// Builds a fresh AttributeTable on each read. It detects the host and the enum, adds
        /// toolbox and per-property metadata type by type, then adds features and smart tags
        /// through AddCustomAttributes. Nothing is cached, so each read repeats every lookup, the
        /// Utility.SendWebRequest call and the smart-tag registrations.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // String.Equals here is an ordinal, case-sensitive comparison of the host's main
                // module file name. Only a module named exactly devenv.exe counts, and any other
                // host takes the non-devenv paths of ConstructToolboxBrowsableAttribute.
                var targetIsVS = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // False when the reflection lookup of ToolboxBrowsableBehavior, done at type
                // initialization, found nothing. In that case the plain Yes/No attributes are
                // used.
                bool supportsToolboxBrowsableUpdate = (MetadataStore.ToolboxBrowsableBehaviorType != null);

                // Every attribute added below collects on this one builder, including those from
                // AddCustomAttributes and Utility.AddTelemetryAttributes.
                AttributeTableBuilder builder = new AttributeTableBuilder();

                // The control assembly is taken from the compile-time XamRadialMenu type. It is
                // the assembly sent with the request below and the one searched by the asm.GetType
                // calls.
                Type type = typeof(Synetors.Controls.Menus.XamRadialMenu);
                System.Reflection.Assembly asm = type.Assembly;
                Attribute incrementToolboxBrowsableAttribute = null;

                // Runs before any metadata is added, with the control assembly and the fixed label
                // "Read attributes"; what it does is defined in Utility.
                Utility.SendWebRequest(new RequestData(asm, "Read attributes"));

                // RadialMenuColorItemBase comes first, with its Color and ComputedColorName
                // properties.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuColorItemBase");
                // Every type except XamRadialMenu passes hideFromToolbox true and
                // couldBeAddedToToolboxManually false. Inside devenv.exe it therefore gets the
                // Disabled behavior or ToolboxBrowsableAttribute.No; outside devenv.exe the result
                // follows the last argument.
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItemBase", incrementToolboxBrowsableAttribute);
                // Each property gets three attributes: a localized description keyed
                // TypeName_PropertyName_Property, a display name equal to the property name, and a
                // category built from the XamRadialMenu_Properties resource together with the
                // declaring type's name.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItemBase", "Color", 
								new DescriptionAttribute(SR.GetString("RadialMenuColorItemBase_Color_Property")),
								new DisplayNameAttribute("Color"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuColorItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItemBase", "ComputedColorName", 
								new DescriptionAttribute(SR.GetString("RadialMenuColorItemBase_ComputedColorName_Property")),
								new DisplayNameAttribute("ComputedColorName"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuColorItemBase"));

                // RadialMenuItem receives the same toolbox attribute as the other item types. Its
                // properties below carry the same three attributes, and Header is the only one
                // that gets an extra attribute.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuItem");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "ChildItemPlacement", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_ChildItemPlacement_Property")),
								new DisplayNameAttribute("ChildItemPlacement"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "CheckBehavior", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_CheckBehavior_Property")),
								new DisplayNameAttribute("CheckBehavior"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "IsChecked", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_IsChecked_Property")),
								new DisplayNameAttribute("IsChecked"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "GroupName", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_GroupName_Property")),
								new DisplayNameAttribute("GroupName"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "KeyTip", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_KeyTip_Property")),
								new DisplayNameAttribute("KeyTip"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "AutoUpdateRecentItem", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_AutoUpdateRecentItem_Property")),
								new DisplayNameAttribute("AutoUpdateRecentItem"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "Command", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_Command_Property")),
								new DisplayNameAttribute("Command"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "CommandParameter", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_CommandParameter_Property")),
								new DisplayNameAttribute("CommandParameter"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "CommandTarget", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_CommandTarget_Property")),
								new DisplayNameAttribute("CommandTarget"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                // Header also gets a StringConverter type converter, so property editors edit its
                // value through string conversion.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "Header", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_Header_Property")),
								new DisplayNameAttribute("Header"),
								new System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.StringConverter)),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "HeaderStringFormat", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderStringFormat_Property")),
								new DisplayNameAttribute("HeaderStringFormat"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "HeaderTemplate", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderTemplate_Property")),
								new DisplayNameAttribute("HeaderTemplate"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "HeaderTemplateSelector", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_HeaderTemplateSelector_Property")),
								new DisplayNameAttribute("HeaderTemplateSelector"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "Icon", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_Icon_Property")),
								new DisplayNameAttribute("Icon"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "IconOverlay", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_IconOverlay_Property")),
								new DisplayNameAttribute("IconOverlay"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "IconOverlayValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_IconOverlayValue_Property")),
								new DisplayNameAttribute("IconOverlayValue"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "ItemContainerTemplate", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_ItemContainerTemplate_Property")),
								new DisplayNameAttribute("ItemContainerTemplate"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                // The description set here for Items stays in place, and AddCustomAttributes later
                // adds a NewItemTypes attribute for the same property on the same builder.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "Items", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_Items_Property")),
								new DisplayNameAttribute("Items"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "ItemsSource", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_ItemsSource_Property")),
								new DisplayNameAttribute("ItemsSource"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "RecentItem", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_RecentItem_Property")),
								new DisplayNameAttribute("RecentItem"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItem", "RecentItemContainer", 
								new DescriptionAttribute(SR.GetString("RadialMenuItem_RecentItemContainer_Property")),
								new DisplayNameAttribute("RecentItemContainer"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItem"));

                // Properties declared on RadialMenuItemBase are described once, here, under the
                // base type's name. The derived item types above and below do not repeat them.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuItemBase");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "ToolTipTemplate", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_ToolTipTemplate_Property")),
								new DisplayNameAttribute("ToolTipTemplate"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "AutoRotateChildren", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_AutoRotateChildren_Property")),
								new DisplayNameAttribute("AutoRotateChildren"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "CheckedHighlightBrush", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_CheckedHighlightBrush_Property")),
								new DisplayNameAttribute("CheckedHighlightBrush"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "HighlightBrush", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_HighlightBrush_Property")),
								new DisplayNameAttribute("HighlightBrush"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonHotTrackFill", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackFill_Property")),
								new DisplayNameAttribute("OuterRingButtonHotTrackFill"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonHotTrackForeground", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackForeground_Property")),
								new DisplayNameAttribute("OuterRingButtonHotTrackForeground"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonHotTrackStroke", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonHotTrackStroke_Property")),
								new DisplayNameAttribute("OuterRingButtonHotTrackStroke"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonFill", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonFill_Property")),
								new DisplayNameAttribute("OuterRingButtonFill"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonForeground", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonForeground_Property")),
								new DisplayNameAttribute("OuterRingButtonForeground"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonStroke", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonStroke_Property")),
								new DisplayNameAttribute("OuterRingButtonStroke"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "OuterRingButtonStrokeThickness", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_OuterRingButtonStrokeThickness_Property")),
								new DisplayNameAttribute("OuterRingButtonStrokeThickness"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "InnerAreaFill", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaFill_Property")),
								new DisplayNameAttribute("InnerAreaFill"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "InnerAreaHotTrackFill", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaHotTrackFill_Property")),
								new DisplayNameAttribute("InnerAreaHotTrackFill"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "InnerAreaHotTrackStroke", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaHotTrackStroke_Property")),
								new DisplayNameAttribute("InnerAreaHotTrackStroke"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "InnerAreaStroke", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaStroke_Property")),
								new DisplayNameAttribute("InnerAreaStroke"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "InnerAreaStrokeThickness", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_InnerAreaStrokeThickness_Property")),
								new DisplayNameAttribute("InnerAreaStrokeThickness"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                // WedgeIndex and WedgeSpan are also the two properties named in the addLayoutItems
                // smart-tag group.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "WedgeIndex", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_WedgeIndex_Property")),
								new DisplayNameAttribute("WedgeIndex"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "WedgeSpan", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_WedgeSpan_Property")),
								new DisplayNameAttribute("WedgeSpan"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "Menu", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_Menu_Property")),
								new DisplayNameAttribute("Menu"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "ParentItem", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_ParentItem_Property")),
								new DisplayNameAttribute("ParentItem"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuItemBase", "IsToolTipEnabled", 
								new DescriptionAttribute(SR.GetString("RadialMenuItemBase_IsToolTipEnabled_Property")),
								new DisplayNameAttribute("IsToolTipEnabled"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuItemBase"));

                // RadialMenuColorWell gets only the toolbox attribute; no per-property
                // descriptions are added for it.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuColorWell");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorWell", incrementToolboxBrowsableAttribute);

                // The gauge's properties get their descriptions here, while its smart tag and
                // design features come from AddCustomAttributes.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuNumericGauge");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "PendingValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_PendingValue_Property")),
								new DisplayNameAttribute("PendingValue"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "PendingValueNeedleBrush", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_PendingValueNeedleBrush_Property")),
								new DisplayNameAttribute("PendingValueNeedleBrush"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "ReserveFirstSlice", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_ReserveFirstSlice_Property")),
								new DisplayNameAttribute("ReserveFirstSlice"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "SmallIncrement", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_SmallIncrement_Property")),
								new DisplayNameAttribute("SmallIncrement"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "TickBrush", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TickBrush_Property")),
								new DisplayNameAttribute("TickBrush"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "Ticks", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_Ticks_Property")),
								new DisplayNameAttribute("Ticks"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "TrackStartColor", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TrackStartColor_Property")),
								new DisplayNameAttribute("TrackStartColor"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "TrackEndColor", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_TrackEndColor_Property")),
								new DisplayNameAttribute("TrackEndColor"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "Value", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_Value_Property")),
								new DisplayNameAttribute("Value"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericGauge", "ValueNeedleBrush", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericGauge_ValueNeedleBrush_Property")),
								new DisplayNameAttribute("ValueNeedleBrush"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericGauge"));

                // Only Value is described for RadialMenuNumericItem.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuNumericItem");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericItem", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericItem", "Value", 
								new DescriptionAttribute(SR.GetString("RadialMenuNumericItem_Value_Property")),
								new DisplayNameAttribute("Value"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuNumericItem"));

                // The condition types and the container-definition type from Synetors.Controls get
                // description and display-name attributes but no category, unlike the menu types.
                // They receive the same toolbox flags as the other non-menu types.
                type = asm.GetType("Synetors.Controls.ItemContainerDefinition");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.ItemContainerDefinition", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.ItemContainerDefinition", "ItemContainerTemplate", 
								new DescriptionAttribute(SR.GetString("ItemContainerDefinition_ItemContainerTemplate_Property")),
								new DisplayNameAttribute("ItemContainerTemplate"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.ItemContainerDefinition", "Condition", 
								new DescriptionAttribute(SR.GetString("ItemContainerDefinition_Condition_Property")),
								new DisplayNameAttribute("Condition"));

                // RadialMenuColorItem adds the ColorWell command properties. The OneNote tree uses
                // this type for each of its three categories.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuColorItem");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItem", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItem", "ColorWellCommand", 
								new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommand_Property")),
								new DisplayNameAttribute("ColorWellCommand"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuColorItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItem", "ColorWellCommandParameter", 
								new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommandParameter_Property")),
								new DisplayNameAttribute("ColorWellCommandParameter"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuColorItem"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorItem", "ColorWellCommandTarget", 
								new DescriptionAttribute(SR.GetString("RadialMenuColorItem_ColorWellCommandTarget_Property")),
								new DisplayNameAttribute("ColorWellCommandTarget"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuColorItem"));

                // As with the condition types, the two tool-tip context properties get no category
                // attribute.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuToolTipContext");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuToolTipContext", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuToolTipContext", "Item", 
								new DescriptionAttribute(SR.GetString("RadialMenuToolTipContext_Item_Property")),
								new DisplayNameAttribute("Item"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuToolTipContext", "ToolTip", 
								new DescriptionAttribute(SR.GetString("RadialMenuToolTipContext_ToolTip_Property")),
								new DisplayNameAttribute("ToolTip"));

                type = asm.GetType("Synetors.Controls.NegationMatchCondition");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.NegationMatchCondition", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.NegationMatchCondition", "Condition", 
								new DescriptionAttribute(SR.GetString("NegationMatchCondition_Condition_Property")),
								new DisplayNameAttribute("Condition"));

                // MatchConditionGroup describes both Conditions and MustMatchAll, again without a
                // category.
                type = asm.GetType("Synetors.Controls.MatchConditionGroup");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.MatchConditionGroup", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.MatchConditionGroup", "Conditions", 
								new DescriptionAttribute(SR.GetString("MatchConditionGroup_Conditions_Property")),
								new DisplayNameAttribute("Conditions"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.MatchConditionGroup", "MustMatchAll", 
								new DescriptionAttribute(SR.GetString("MatchConditionGroup_MustMatchAll_Property")),
								new DisplayNameAttribute("MustMatchAll"));

                // TypeMatchCondition describes three properties: TypeName, Type and TypeResolved.
                type = asm.GetType("Synetors.Controls.TypeMatchCondition");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.TypeMatchCondition", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.TypeMatchCondition", "TypeName", 
								new DescriptionAttribute(SR.GetString("TypeMatchCondition_TypeName_Property")),
								new DisplayNameAttribute("TypeName"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.TypeMatchCondition", "Type", 
								new DescriptionAttribute(SR.GetString("TypeMatchCondition_Type_Property")),
								new DisplayNameAttribute("Type"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.TypeMatchCondition", "TypeResolved", 
								new DescriptionAttribute(SR.GetString("TypeMatchCondition_TypeResolved_Property")),
								new DisplayNameAttribute("TypeResolved"));

                type = asm.GetType("Synetors.Controls.PropertyMatchCondition");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.PropertyMatchCondition", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.PropertyMatchCondition", "Value", 
								new DescriptionAttribute(SR.GetString("PropertyMatchCondition_Value_Property")),
								new DisplayNameAttribute("Value"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.PropertyMatchCondition", "ValuePath", 
							    new DescriptionAttribute(SR.GetString("PropertyMatchCondition_ValuePath_Property")),
							    new DisplayNameAttribute("ValuePath"));

                // The type looked up here is the one passed to Utility.AddTelemetryAttributes
                // below. XamRadialMenu is the only type passing hideFromToolbox false, so inside
                // devenv.exe it gets AddedByDefault or ToolboxBrowsableAttribute.Yes. Outside
                // devenv.exe it gets Yes only when the XamRadialMenuAssetLibrary resource string
                // is non-empty.
                type = asm.GetType("Synetors.Controls.Menus.XamRadialMenu");
                // Always adding the XamRadialMenu to the toolbox
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, false, false, !String.IsNullOrEmpty(SR.GetString("XamRadialMenuAssetLibrary")));
                // The same XamRadialMenuAssetLibrary resource string names the toolbox category
                // and also decides visibility outside devenv.exe, so changing it affects both.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", incrementToolboxBrowsableAttribute, new ToolboxCategoryAttribute(SR.GetString("XamRadialMenuAssetLibrary")));
                // Passes the builder and the XamRadialMenu type; any attributes Utility adds go
                // into the same table.
                Utility.AddTelemetryAttributes(builder, type);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonContentWidth",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContentWidth_Property")),
				                new DisplayNameAttribute("CenterButtonContentWidth"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonContentHeight",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContentHeight_Property")),
				                new DisplayNameAttribute("CenterButtonContentHeight"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonBackTemplate",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonBackTemplate_Property")),
				                new DisplayNameAttribute("CenterButtonBackTemplate"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonClosedFill",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonClosedFill_Property")),
				                new DisplayNameAttribute("CenterButtonClosedFill"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonClosedStroke",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonClosedStroke_Property")),
				                new DisplayNameAttribute("CenterButtonClosedStroke"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonFill",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonFill_Property")),
				                new DisplayNameAttribute("CenterButtonFill"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonHotTrackFill",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonHotTrackFill_Property")),
				                new DisplayNameAttribute("CenterButtonHotTrackFill"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonHotTrackStroke",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonHotTrackStroke_Property")),
				                new DisplayNameAttribute("CenterButtonHotTrackStroke"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                // CenterButtonContent also receives the alternate-content attribute from
                // AddCustomAttributes, on the same builder.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonContent",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonContent_Property")),
				                new DisplayNameAttribute("CenterButtonContent"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonKeyTip",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonKeyTip_Property")),
				                new DisplayNameAttribute("CenterButtonKeyTip"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonStroke",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonStroke_Property")),
				                new DisplayNameAttribute("CenterButtonStroke"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CenterButtonStrokeThickness",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CenterButtonStrokeThickness_Property")),
				                new DisplayNameAttribute("CenterButtonStrokeThickness"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "IsOpen",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_IsOpen_Property")),
				                new DisplayNameAttribute("IsOpen"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "KeyTipTemplate",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_KeyTipTemplate_Property")),
				                new DisplayNameAttribute("KeyTipTemplate"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "MenuBackground",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuBackground_Property")),
				                new DisplayNameAttribute("MenuBackground"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "MinWedgeCount",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_MinWedgeCount_Property")),
				                new DisplayNameAttribute("MinWedgeCount"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "OuterRingFill",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingFill_Property")),
				                new DisplayNameAttribute("OuterRingFill"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "OuterRingThickness",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingThickness_Property")),
				                new DisplayNameAttribute("OuterRingThickness"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "OuterRingStroke",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingStroke_Property")),
				                new DisplayNameAttribute("OuterRingStroke"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "OuterRingStrokeThickness",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_OuterRingStrokeThickness_Property")),
				                new DisplayNameAttribute("OuterRingStrokeThickness"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "RotationInDegrees",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_RotationInDegrees_Property")),
				                new DisplayNameAttribute("RotationInDegrees"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "RotationAsPercentageOfWedge",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_RotationAsPercentageOfWedge_Property")),
				                new DisplayNameAttribute("RotationAsPercentageOfWedge"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "WedgePaddingInDegrees",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_WedgePaddingInDegrees_Property")),
				                new DisplayNameAttribute("WedgePaddingInDegrees"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "ItemContainerTemplate",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemContainerTemplate_Property")),
				                new DisplayNameAttribute("ItemContainerTemplate"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "ItemContainerTemplateDefinitions",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemContainerTemplateDefinitions_Property")),
				                new DisplayNameAttribute("ItemContainerTemplateDefinitions"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                // The menu's Items property also receives a NewItemTypes attribute for
                // RadialMenuItemBase in AddCustomAttributes.
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "Items",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_Items_Property")),
				                new DisplayNameAttribute("Items"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "ItemsSource",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_ItemsSource_Property")),
				                new DisplayNameAttribute("ItemsSource"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "MenuOpenCloseAnimationDuration",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuOpenCloseAnimationDuration_Property")),
				                new DisplayNameAttribute("MenuOpenCloseAnimationDuration"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "MenuOpenCloseAnimationEasingFunction",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuOpenCloseAnimationEasingFunction_Property")),
				                new DisplayNameAttribute("MenuOpenCloseAnimationEasingFunction"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "MenuItemOpenCloseAnimationDuration",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuItemOpenCloseAnimationDuration_Property")),
				                new DisplayNameAttribute("MenuItemOpenCloseAnimationDuration"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "MenuItemOpenCloseAnimationEasingFunction",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_MenuItemOpenCloseAnimationEasingFunction_Property")),
				                new DisplayNameAttribute("MenuItemOpenCloseAnimationEasingFunction"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.XamRadialMenu", "CurrentOpenMenuItem",
				                new DescriptionAttribute(SR.GetString("XamRadialMenu_CurrentOpenMenuItem_Property")),
				                new DisplayNameAttribute("CurrentOpenMenuItem"),
				                DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.XamRadialMenu"));

                // RadialMenuList and the primitives below get the same toolbox flags as the other
                // non-menu types.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuList");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "PendingSelectedIndex", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedIndex_Property")),
								new DisplayNameAttribute("PendingSelectedIndex"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "PendingSelectedItem", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedItem_Property")),
								new DisplayNameAttribute("PendingSelectedItem"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "PendingSelectedValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_PendingSelectedValue_Property")),
								new DisplayNameAttribute("PendingSelectedValue"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "SelectedIndex", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedIndex_Property")),
								new DisplayNameAttribute("SelectedIndex"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "SelectedItem", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedItem_Property")),
								new DisplayNameAttribute("SelectedItem"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "SelectedValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedValue_Property")),
								new DisplayNameAttribute("SelectedValue"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "SelectedValuePath", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_SelectedValuePath_Property")),
								new DisplayNameAttribute("SelectedValuePath"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "RecentSelectedIndex", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedIndex_Property")),
								new DisplayNameAttribute("RecentSelectedIndex"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "RecentSelectedItem", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedItem_Property")),
								new DisplayNameAttribute("RecentSelectedItem"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "RecentSelectedValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_RecentSelectedValue_Property")),
								new DisplayNameAttribute("RecentSelectedValue"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "DisplayMemberPath", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_DisplayMemberPath_Property")),
								new DisplayNameAttribute("DisplayMemberPath"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "ItemContainerStyle", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_ItemContainerStyle_Property")),
								new DisplayNameAttribute("ItemContainerStyle"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "ItemContainerStyleSelector", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_ItemContainerStyleSelector_Property")),
								new DisplayNameAttribute("ItemContainerStyleSelector"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "ItemTemplate", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_ItemTemplate_Property")),
								new DisplayNameAttribute("ItemTemplate"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuList", "ItemTemplateSelector", 
								new DescriptionAttribute(SR.GetString("RadialMenuList_ItemTemplateSelector_Property")),
								new DisplayNameAttribute("ItemTemplateSelector"),
								DesignMetadataHelper.CreateCategory(SR.GetString("XamRadialMenu_Properties"), "Synetors.Controls.Menus.RadialMenuList"));

                // The list-box primitives come from the Primitives namespace and receive only the
                // toolbox attribute.
                type = asm.GetType("Synetors.Controls.Menus.Primitives.RadialMenuListBox");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.Primitives.RadialMenuListBox", incrementToolboxBrowsableAttribute);

                type = asm.GetType("Synetors.Controls.Menus.Primitives.RadialMenuListBoxItem");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.Primitives.RadialMenuListBoxItem", incrementToolboxBrowsableAttribute);

                // The `1 suffix is the reflection name of a generic type with one type parameter.
                // Assembly.GetType finds the generic definition only in this form, not from C#
                // angle-bracket syntax.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuValueChangedEventArgs`1");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuValueChangedEventArgs`1", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuValueChangedEventArgs`1", "OldValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
								new DisplayNameAttribute("OldValue"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuValueChangedEventArgs`1", "NewValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
								new DisplayNameAttribute("NewValue"));

                // The three concrete event-args types from here on reuse the resource keys of the
                // generic RadialMenuValueChangedEventArgs`1 for OldValue and NewValue, so they
                // show the same description text.
                type = asm.GetType("Synetors.Controls.Menus.RadialMenuNumericValueChangedEventArgs");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericValueChangedEventArgs", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericValueChangedEventArgs", "OldValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
								new DisplayNameAttribute("OldValue"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuNumericValueChangedEventArgs", "NewValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
								new DisplayNameAttribute("NewValue"));

                type = asm.GetType("Synetors.Controls.Menus.RadialMenuColorChangedEventArgs");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorChangedEventArgs", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorChangedEventArgs", "OldValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
								new DisplayNameAttribute("OldValue"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuColorChangedEventArgs", "NewValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
								new DisplayNameAttribute("NewValue"));

                type = asm.GetType("Synetors.Controls.Menus.RadialMenuListValueChangedEventArgs");
                incrementToolboxBrowsableAttribute = MetadataStore.ConstructToolboxBrowsableAttribute(targetIsVS, supportsToolboxBrowsableUpdate, (true), false, !String.IsNullOrEmpty(""));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuListValueChangedEventArgs", incrementToolboxBrowsableAttribute);
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuListValueChangedEventArgs", "OldValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_OldValue_Property")),
								new DisplayNameAttribute("OldValue"));
                DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Controls.Menus.RadialMenuListValueChangedEventArgs", "NewValue", 
								new DescriptionAttribute(SR.GetString("RadialMenuValueChangedEventArgs`1_NewValue_Property")),
								new DisplayNameAttribute("NewValue"));

                // Runs after all descriptions are in place, so features, item types and smart-tag
                // layouts are added last. Because it also registers the smart-tag layouts, every
                // read of this getter registers them again.
                AddCustomAttributes(builder);
                // CreateTable turns everything collected on the builder into the table returned to
                // the design host.
                return builder.CreateTable();
            }
        }
    }
}
