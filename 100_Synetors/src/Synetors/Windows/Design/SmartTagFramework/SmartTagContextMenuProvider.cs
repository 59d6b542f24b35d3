/*
 * Provides the design-time context menu for the primary selection, including an item that opens
 * the selection's smart tag, and lets derived providers build menu actions and groups whose state
 * is refreshed before the menu shows. CreateAction and CreateGroup add items to a menu list and
 * store optional initialize callbacks. OnUpdateItemStatus, subscribed in the constructor, sets the
 * smart-tag item's visibility and then runs each stored callback against the current selection.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Properties;
using Microsoft.Windows.Design.Services;
using System.Diagnostics.CodeAnalysis;
using Synetors.Windows.Design.SmartTagFramework;

namespace Synetors.Windows.Design.SmartTagFramework
{
    public class SmartTagContextMenuProvider : PrimarySelectionContextMenuProvider
    {
        #region Members

        private MenuAction _showSmartTagAction;
        /// <summary>
        /// Action initializers stored in creation order; OnUpdateItemStatus replays them on every
        /// status update.
        /// </summary>
        private List<Tuple<MenuAction, Action<MenuAction, MenuActionEventArgs>>> _initializeActions = new List<Tuple<MenuAction, Action<MenuAction, MenuActionEventArgs>>>();
        private List<Tuple<MenuGroup, Action<MenuGroup, MenuActionEventArgs>>> _initializeGroups = new List<Tuple<MenuGroup, Action<MenuGroup, MenuActionEventArgs>>>();

        #endregion //Members

        #region Constructors

        public SmartTagContextMenuProvider()
        {
            this.UpdateItemStatus += OnUpdateItemStatus;
            // The action is added to this.Items, and its initializer is stored so it runs again on
            // each update. The item is visible only while the smart tag adorner reports the
            // primary selection as active, and executing it opens that smart tag.
            _showSmartTagAction = CreateAction(
                SR.GetString("LST_SmartTagFramework_MenuItem_ShowSmartTag"),
                this.Items,
                execute: e =>
                {
                    SmartTagAdornerProvider.OpenSmartTag(e.Selection.PrimarySelection);
                },
                initialize: (a, e)=>
                {
                    a.Visible = SmartTagAdornerProvider.IsActive(e.Selection.PrimarySelection);
                });
        }

        #endregion //Constructors

        #region Methods
        /// <summary>
        /// The execute callback receives only the event args, not the sender. With a null items
        /// list the action is built but not placed in any menu, yet its initializer is still stored
        /// and runs on updates.
        /// </summary>
        protected MenuAction CreateAction(string displayName, IList<MenuBase> items, Action<MenuActionEventArgs> execute = null, Action<MenuAction, MenuActionEventArgs> initialize = null)
        {
            MenuAction action = new MenuAction(displayName);
            if (execute != null)
            {
                action.Execute += (o, e) =>
                {
                    execute(e);
                };
            }
            if (items != null)
                items.Add(action);
            if (initialize != null)
                _initializeActions.Add(Tuple.Create(action, initialize));
            return action;
        }

        protected MenuGroup CreateGroup(string name, IList<MenuBase> items, string dropDownText = null, Action<MenuGroup, MenuActionEventArgs> initialize = null)
        {
            MenuGroup group = new MenuGroup(name);
            // Only a non-empty dropDownText makes the group a drop-down titled with that text;
            // with null or "" the group keeps just its name.
            if (string.IsNullOrEmpty(dropDownText) == false)
            {
                group.DisplayName = dropDownText;
                group.HasDropDown = true;
            }
            if (items != null)
                items.Add(group);
            if (initialize != null)
                _initializeGroups.Add(Tuple.Create(group, initialize));
            return group;
        }

        void OnUpdateItemStatus(object sender, MenuActionEventArgs e)
        {
            // A null selection hides the item without reading PrimarySelection.
            _showSmartTagAction.Visible = e.Selection != null && SmartTagAdornerProvider.IsActive(e.Selection.PrimarySelection);

            // All action initializers run before any group initializer, each list in the order its
            // items were created, so the constructor's smart-tag initializer runs first.
            foreach ( var item in _initializeActions)
            {
                item.Item2(item.Item1, e);
            }
            foreach (var item in _initializeGroups)
            {
                item.Item2(item.Item1, e);
            }
        } 
        #endregion //Methods
    }
}
