/*
 * Mirrors an IList into a TabGroupPane as ContentPane tabs. Setting ItemsSource closes the panes
 * of the previous list and creates a pane for each item of the new one, and later Add and Remove
 * notifications add or close panes; a list without change notifications produces no panes. Each
 * pane shows its item through ItemTemplate and HeaderTemplate and, when HeaderMemberPath is set,
 * binds its header to that path and offers a Rename menu entry. Closing a pane asks OnConfirmClose
 * and, if allowed, removes the item from ItemsSource.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Synetors.Windows.Controls.Events;
    using Synetors.Windows.DockManager;
    using Synetors.Windows.DockManager.Events;
    using System.Windows.Interactivity;
    using Prism.Commands;

    /// <summary>
    /// Subclasses supply the Rename action through OnMenuOpening and the close check through
    /// OnConfirmClose; by default Rename does nothing and every close is allowed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class TabGroupPaneItemsSourceBehavior : Behavior<TabGroupPane>
    {
        #region Attached Properties/Events

        /// <summary>
        /// Binding path evaluated against each item for its tab header; null or whitespace leaves
        /// the header unbound and the options menu unchanged.
        /// </summary>
        public static readonly DependencyProperty HeaderMemberPathProperty = DependencyProperty.Register(
            nameof(HeaderMemberPath),
            typeof(string),
            typeof(TabGroupPaneItemsSourceBehavior));

        public string HeaderMemberPath
        {
            get => (string)this.GetValue(HeaderMemberPathProperty);
            set => this.SetValue(HeaderMemberPathProperty, value);
        }

        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            nameof(HeaderTemplate),
            typeof(DataTemplate),
            typeof(TabGroupPaneItemsSourceBehavior),
            new PropertyMetadata(null));

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(HeaderTemplateProperty); }
            set { this.SetValue(HeaderTemplateProperty, value); }
        }



        /// <summary>
        /// Templates are read when a pane is created, so changing one later does not restyle
        /// existing panes.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(TabGroupPaneItemsSourceBehavior),
            new PropertyMetadata(null));

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)this.GetValue(
                ItemTemplateProperty);
            set => this.SetValue(
                ItemTemplateProperty,
                value);
        }


        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource),
            typeof(IList),
            typeof(TabGroupPaneItemsSourceBehavior),
            new PropertyMetadata(null, OnItemsSourcePropertyChanged));

        public IList ItemsSource
        {
            get => (IList)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TabGroupPaneItemsSourceBehavior behavior)
            {
                behavior.OnItemsSourceChanged(e.OldValue as IList, e.NewValue as IList);
            }
        }

        private void OnItemsSourceChanged(
            IList oldValue,
            IList newValue)
        {
            // Panes are closed only when the old list raised change notifications; every
            // ContentPane except the placeholder is closed, including panes not created from that
            // list.
            if (oldValue is INotifyCollectionChanged oldNotifyCollection)
            {
                foreach (var pane in this.AssociatedObject.Items.OfType<ContentPane>().ToList())
                {
                    if (pane.Tag?.ToString() == "DummyPaneHack")
                    {
                        continue;
                    }
                    // Container_Closing checks ItemsSource, which already holds the new list when
                    // this callback runs, so a pane whose item is not in the new list closes
                    // without OnConfirmClose.
                    pane.ExecuteCommand(ContentPaneCommands.Close);
                }
                oldNotifyCollection.CollectionChanged -= CollectionChanged;
            }

            if (newValue is INotifyCollectionChanged newNotifyCollection)
            {
                newNotifyCollection.CollectionChanged += CollectionChanged;
                // The hidden, headerless placeholder is added at most once and is skipped when
                // panes are closed, so the group keeps one pane even when the list is empty.
                if (!this.AssociatedObject.Items.OfType<ContentPane>().Any(p => p.Tag?.ToString() == "DummyPaneHack"))
                {
                    this.AssociatedObject.Items.Add(new ContentPane {Visibility = Visibility.Hidden, Header = string.Empty, Tag = "DummyPaneHack"});
                }

                foreach (var item in newValue)
                {
                    var container = PrepareContainerForItem(item);
                    this.AssociatedObject.Items.Add(container);
                }
            }

            void CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
            {
                // Only Add and Remove are handled; Reset, Replace and Move leave the panes as they
                // are.
                if (args.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in args.NewItems)
                    {
                        var container = PrepareContainerForItem(item);
                        if (container != null)
                        {
                            this.AssociatedObject.Items.Add(container);
                            container.Activate();
                        }
                    }
                }
                else if (args.Action == NotifyCollectionChangedAction.Remove)
                {
                    // Walks a copy so closing panes cannot disturb the loop; a pane whose
                    // DataContext equals a removed item is closed, and since that item has already
                    // left ItemsSource its Closing handler skips the confirmation.
                    foreach (var addedPane in this.AssociatedObject.Items.OfType<ContentPane>().ToList())
                    {
                        var paneItem = addedPane.DataContext;
                        if (paneItem != null && args.OldItems.Contains(paneItem))
                        {
                            addedPane.ExecuteCommand(ContentPaneCommands.Close);
                        }
                    }
                }
            }

            ContentPane PrepareContainerForItem(object item)
            {
                var contentPane = new ContentPane
                                      {
                                          Content = item,
                                          DataContext = item,
                                          HeaderTemplate = this.HeaderTemplate,
                                          ContentTemplate = this.ItemTemplate,
                                          CloseAction = PaneCloseAction.RemovePane
                                      };

                contentPane.Closing += Container_Closing;
                // Only with a header path does the pane get a bound header, lose floating-only and
                // docking, and get the edited options menu.
                if (!string.IsNullOrWhiteSpace(this.HeaderMemberPath))
                {
                    var binding = new Binding(this.HeaderMemberPath) {Source = item};
                    contentPane.SetBinding(HeaderedContentControl.HeaderProperty, binding);
                    contentPane.AllowFloatingOnly = false;
                    contentPane.AllowDocking = false;
                    // Runs on every opening of the options menu and inserts Rename at the top.
                    contentPane.OptionsMenuOpening += (sender, menu) =>
                        {
                            var xPane = (ContentPane)sender;
                            // Choosing Rename calls OnMenuOpening with the pane's current
                            // DataContext, so the hook runs when the command executes, not when
                            // the menu opens.
                            var menuItem = new MenuItem {Header = "Rename", Command = new DelegateCommand(() => { this.OnMenuOpening(xPane.DataContext); })};
                            menuItem.SetResourceReference(FrameworkElement.StyleProperty, XamDockManager.MenuItemStyleKey);

                            menu.Items.Insert(0, menuItem);
                            // Runs backwards so removals do not shift entries not yet visited;
                            // Rename at index 0 matches neither text, so a matching entry is at
                            // index 1 or more and menuItemIndex - 1 is valid.
                            for (var menuItemIndex = menu.Items.Count - 1; menuItemIndex >= 0; menuItemIndex--)
                            {
                                var menuItemType = menu.Items[menuItemIndex] as MenuItem;
                                if (menuItemType != null)
                                {
                                    if (menuItemType.Header.ToString().Contains("Hide"))
                                    {
                                        menu.Items.RemoveAt(menuItemIndex);
                                    }
                                    else if (menuItemType.Header.ToString().Contains("Tabbed Document"))
                                    {
                                        // A Separator just before a removed Tabbed Document entry
                                        // goes too; with Rename, X, Separator, Tabbed Document and
                                        // the index at 3, entries 3 and 2 are removed and the
                                        // index drops to 2, so the loop continues at 1.
                                        menu.Items.RemoveAt(menuItemIndex);
                                        if (menu.Items[menuItemIndex - 1] is Separator)
                                        {
                                            menu.Items.RemoveAt(menuItemIndex - 1);
                                            menuItemIndex--;
                                        }
                                    }
                                }
                            }

                        };
                }

                return contentPane;
            }

            void Container_Closing(object sender, PaneClosingEventArgs e)
            {
                // Only panes whose item is still in ItemsSource are confirmed; others close
                // without a check.
                if (sender is ContentPane xPane)
                {
                    var vm = xPane.DataContext;

                    if (this.ItemsSource?.Contains(vm) ?? false)
                    {
                        if (this.OnConfirmClose(vm))
                        {
                            // Removing the item raises the list's Remove notification; the handler
                            // is detached and the header binding cleared only after a confirmed
                            // close, while a refused close is cancelled and both tab and item
                            // stay.
                            this.ItemsSource.Remove(vm);
                            xPane.Closing -= Container_Closing;
                            xPane.ClearValue(HeaderedContentControl.HeaderProperty);
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        protected virtual void OnMenuOpening(object item)
        {
        }

        protected virtual bool OnConfirmClose(object item)
        {
            return true;
        }

        #endregion Attached Properties/Events
    }
}
