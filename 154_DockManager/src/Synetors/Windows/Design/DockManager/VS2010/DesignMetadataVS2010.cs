/*
 * Builds the design-time attribute table for the dock manager controls whenever the designer reads
 * IProvideAttributeTable.AttributeTable. It starts from a builder supplied by DesignMetadataHelper
 * and attaches initializer and parent-adapter features to TabGroupPane. It then registers
 * smart-tag action lists for XamDockManager, ContentPane and TabGroupPane, attaches smart-tag
 * adorner and context-menu features to those three types, adds telemetry attributes, and returns
 * the finished table. Smart-tag tasks change the designer's model tree through ModelItem
 * properties and DALHelpers, not through live controls. Each read of the property runs the whole
 * registration again.
 */
using System.Windows.Media;
using System.ComponentModel;                // TypeConverters

using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Interaction;
using Synetors.Windows.Design;
using Synetors.Windows.DockManager;
using Synetors.Windows.Design.DockManager;
using Synetors.Windows.Design.SmartTagFramework;
using System.Windows;
using Microsoft.Windows.Design;

namespace Synetors.Windows.Design.DockManager.VS2010
{
	/// <summary>
	/// The table is exposed only through an explicit interface implementation, so the designer
	/// reaches it through IProvideAttributeTable and not through the class.
	/// </summary>
	internal class DesignMetadataVS2010 : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
	{
		#region IProvideAttributeTable Members

		Microsoft.Windows.Design.Metadata.AttributeTable Microsoft.Windows.Design.Metadata.IProvideAttributeTable.AttributeTable
		{
			get
			{
				// Everything added below is put on this builder, together with any attributes it
				// already holds, until CreateTable runs at the end.
				AttributeTableBuilder builder = DesignMetadataHelper.GetAttributeTableBuilder();

				builder.AddCustomAttributes(typeof(TabGroupPane), new FeatureAttribute(typeof(TabGroupPaneDefaultInitializer)));
				// With this adapter, a TabGroupPane accepts only ContentPane and
				// ContentPanePlaceholder children (or types derived from them) and adds each
				// accepted child to its Content collection.
				builder.AddCustomAttributes(typeof(TabGroupPane), new FeatureAttribute(typeof(TabGroupPaneParentAdapter)));
				builder.AddCustomAttributes(typeof(TabGroupPane), new ComplexBindingPropertiesAttribute("", ""));

				builder.AddCustomAttributes(typeof(XamDockManager), "Panes",
					new AlternateContentPropertyAttribute());

				builder.AddCustomAttributes(typeof(XamDockManager), new System.ComponentModel.DefaultBindingPropertyAttribute(""));

				// The delegate receives an ActionListBuilder and fills it: first the title, then
				// each group with its task methods or property editors, in display order.
				SmartTagAdornerProvider.Register(typeof(Synetors.Windows.DockManager.XamDockManager),
					delegate(ActionListBuilder b)
					{
						b.Title = SR.GetString("SmartTag_T_XamDockManager");

						// Tasks Group
						b.StartGroup(SR.GetString("SmartTag_G_Tasks"), true)
							.AddMethod(SR.GetString("SmartTag_D_AddSplitPaneWithContentPanes"),
								delegate(ActionListExecuteInfo e)
								{
									// AddSplitPane returns the model item of the new split pane;
									// the options dialog gets that item with ContentPane as the
									// pane type, and the next task passes TabGroupPane instead.
									var splitPane = DALHelpers.AddSplitPane(e.Context, e.ModelItem);
									DALHelpers.ShowSplitPaneOptionsDialog(splitPane, e.Context, typeof(ContentPane));

								}, SR.GetString("SmartTag_N_AddSplitPaneWithContentPanes"))
							.AddMethod(SR.GetString("SmartTag_D_AddSplitPaneWithTabGroupPanes"),
								delegate(ActionListExecuteInfo e)
								{
									var splitPane = DALHelpers.AddSplitPane(e.Context, e.ModelItem);
									DALHelpers.ShowSplitPaneOptionsDialog(splitPane, e.Context, typeof(TabGroupPane));

								}, SR.GetString("SmartTag_N_AddSplitPaneWithTabGroupPanes"))
							.AddMethod(SR.GetString("SmartTag_D_AddDocumentContentHost"),
								delegate(ActionListExecuteInfo e)
								{
									// Reads the dock manager's current Content; when it is null,
									// no warning is shown and the new host is added directly.
									var contentModelItem = e.ModelItem.Properties["Content"].Value;
									if (contentModelItem != null)
									{
										// An existing DocumentContentHost still triggers a Yes/No
										// warning; answering No returns before anything is
										// created, so the model stays unchanged.
										if (contentModelItem.ItemType == typeof(DocumentContentHost))
										{
											MessageBoxResult result = MessageBox.Show(SR.GetString("SmartTag_M_DocumentContentHostAlreadyExists"),
												 SR.GetString("SmartTag_T_TaskError"), MessageBoxButton.YesNo, MessageBoxImage.Warning);

											if (result == MessageBoxResult.No)
											{
												return;
											}
										}
										else
										{
											// For any other content, the warning is formatted with
											// that content's type name, so the user can see what
											// would be replaced.
											string warning = string.Format(SR.GetString("SmartTag_M_DockManagerContentAlreadySet"), contentModelItem.ItemType.ToString());

											MessageBoxResult result = MessageBox.Show(warning,
												 SR.GetString("SmartTag_T_TaskError"), MessageBoxButton.YesNo, MessageBoxImage.Warning);

											if (result == MessageBoxResult.No)
											{
												return;
											}
										}
									}

									// The new subtree is built from the top down: a
									// DocumentContentHost, a split pane inside it, and a tab group
									// holding two content panes in the split pane's Panes
									// collection.
									ModelItem documentContentHost = ModelFactory.CreateItem(e.Context, typeof(DocumentContentHost), null);

									ModelItem splitPane = DALHelpers.AddSplitPane(e.Context, documentContentHost);
									ModelProperty paneCollection = splitPane.Properties["Panes"];
									paneCollection.Collection.Add(DALHelpers.CreateTabGroupPaneWithTwoContentPanes(e.Context));

									// Content is assigned last, so the existing content is
									// replaced only after the whole new subtree has been built.
									e.ModelItem.Properties["Content"].SetValue(documentContentHost);
								}, SR.GetString("SmartTag_N_AddDocumentContentHost"));

						// Appearance Group
						b.StartGroup(SR.GetString("SmartTag_G_Appearance"), true)
							.AddProperty(new string[] { "Theme" });

						// Options Group

						b.StartGroup(SR.GetString("SmartTag_G_Options"), true)
							.AddProperty(new string[] {"CloseBehavior", "FloatingWindowDragMode",
								"FlyoutAnimation", "LayoutMode", "NavigationOrder",
								"PaneNavigatorButtonDisplayMode", "PinBehavior", "TabItemDragBehavior",
								"UnpinnedTabHoverAction"});
					});

				// Only the Descriptions and Appearance groups pass true to StartGroup; the
				// Options, Behavior and Serialization groups pass false.
				SmartTagAdornerProvider.Register(typeof(Synetors.Windows.DockManager.ContentPane),
					delegate(ActionListBuilder b)
					{
						b.Title = SR.GetString("SmartTag_T_ContentPane");

						// Descriptions Group
						b.StartGroup(SR.GetString("SmartTag_G_Descriptions"), true)
							.AddProperty(new string[] { "Header", "NavigatorDescription", "NavigatorTitle", "TabHeader" });
						
						// Appearance Group
						b.StartGroup(SR.GetString("SmartTag_G_Appearance"), true)
							.AddProperty(new string[] { "CloseButtonVisibility", "Image", "PinButtonVisibility","WindowPositionMenuVisibility"});
						
						// Options Group
						b.StartGroup(SR.GetString("SmartTag_G_Options"), false)
							.AddProperty(new string[] { "AllowClose", "AllowDocking", "AllowDockingBottom",
								"AllowDockingFloating", "AllowDockingInTabGroup", "AllowDockingLeft",
								"AllowDockingRight", "AllowDockingTop", "AllowFloatingOnly", "AllowInDocumentHost",
								"AllowPinning"});
						
						// Behavior Group 

						b.StartGroup(SR.GetString("SmartTag_G_Behavior"), false)
							.AddProperty(new string[] { "CloseAction", "IsPinned" });
						

						// Serialization Group
						
						b.StartGroup(SR.GetString("SmartTag_G_Serialization"), false)
							.AddProperty(new string[] { "SaveInLayout", "SerializationId" });
						
					});

				 SmartTagAdornerProvider.Register( typeof(Synetors.Windows.DockManager.TabGroupPane),
					delegate(ActionListBuilder b)
					{
						b.Title = SR.GetString("SmartTag_T_TabGroupPane");

						// Tasks Group
						b.StartGroup(SR.GetString("SmartTag_G_Tasks"), true)
							.AddLabel(SR.GetString("SmartTag_N_Selection"), LabelWeight.SemiBold, Brushes.DarkBlue )
							.AddMethod(SR.GetString("SmartTag_D_SelectNextTab"),
								delegate(ActionListExecuteInfo e)
								{
									// The flag picks the direction: true for the next-tab task,
									// false for the previous-tab task below.
									DALHelpers.ChangeSelectedIndex(e.ModelItem, true);
								}, SR.GetString("SmartTag_N_SelectNextTab"))
							.AddMethod(SR.GetString("SmartTag_D_SelectPreviousTab"),
								delegate(ActionListExecuteInfo e)
								{
									DALHelpers.ChangeSelectedIndex(e.ModelItem, false);
								}, SR.GetString("SmartTag_N_SelectPreviousTab"))
							.AddLabel(SR.GetString("SmartTag_N_AddPanes"), LabelWeight.SemiBold, Brushes.DarkBlue)
							.AddMethod(SR.GetString("SmartTag_D_AddContentPane"),
								delegate(ActionListExecuteInfo e)
								{
									var items = e.ModelItem.Properties["Items"];
									// Each click creates a new ContentPane, sets its Header from
									// the resource string, and appends it to the end of the tab
									// group's Items.
									var pane = ModelFactory.CreateItem(e.Context, typeof(ContentPane), null);
									pane.Properties["Header"].SetValue(SR.GetString("SmartTag_Default_ContentPaneHeader"));
									items.Collection.Add(pane);
								}, SR.GetString("SmartTag_N_AddContentPane"))
							;


						
						// Appearance Group
						b.StartGroup(SR.GetString("SmartTag_G_Appearance"), true)
							.AddProperty(new string[] {  "IsEnabled", "TabStripPlacement"});
					});

				 // These are the same three types that got smart-tag registrations above; the
				 // feature attributes attach the adorner and context-menu providers to their
				 // instances in the designer.
				 builder.AddCustomAttributes(typeof(XamDockManager),
				 new FeatureAttribute(typeof(SmartTagAdornerProvider)),
				 new FeatureAttribute(typeof(SmartTagContextMenuProvider)));

				 builder.AddCustomAttributes(typeof(ContentPane),
				 new FeatureAttribute(typeof(SmartTagAdornerProvider)),
				 new FeatureAttribute(typeof(SmartTagContextMenuProvider)));

				 builder.AddCustomAttributes(typeof(TabGroupPane),
				 new FeatureAttribute(typeof(SmartTagAdornerProvider)),
				 new FeatureAttribute(typeof(SmartTagContextMenuProvider)));

				 // Telemetry attributes for XamDockManager go on the same builder, so they must be
				 // added before CreateTable is called.
				 Synetors.Windows.Design.SilverlightDesignerCodeGenerator.Utility.AddTelemetryAttributes(builder, typeof(XamDockManager));
				

				// Turns everything added to the builder into the table returned to the designer.
				return builder.CreateTable();
			}
		}
		#endregion

	}


}
