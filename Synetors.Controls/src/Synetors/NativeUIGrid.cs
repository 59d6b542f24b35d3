namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// NativeUIComponent that acts as a grid container.
    /// </summary>
    internal class NativeUIGrid : NativeUIContainer
    {
        /// <summary>
        /// Backing field for the click callback, mirrored in the shared property store through the
        /// setter.
        /// </summary>
        private NativeUIClickedEventHandler _clicked;

        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.Grid;

        /// <summary>
        /// Gets the count of the row definitions in the grid.
        /// </summary>
        public int RowDefinitionsCount => this.GridBridge.GetRowDefinitionsCount(this.MethodTarget);

        /// <summary>
        /// Gets the count of the column definitions in the grid.
        /// </summary>
        public int ColumnDefinitionsCount => this.GridBridge.GetColumnDefinitionsCount(this.MethodTarget);

        /// <summary>
        /// Gets the grid bridge.
        /// </summary>
        public INativeUIGridBridge GridBridge => (INativeUIGridBridge)this.Bridge;

        /// <summary>
        ///  Gets or sets a value indicating how the grid should size its children.
        /// </summary>
        public NativeUIBoxSizing BoxSizing
        {
            get
            {
                // Unboxing throws when no box sizing has been stored.
                return (NativeUIBoxSizing)this.GetBuiltInValue(NativeUIBuiltInProperties.BoxSizing);
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.BoxSizing, value);
            }
        }

        /// <summary>
        /// Gets or sets how the contents of the grid are positioned when there is available space.
        /// </summary>
        public NativeUIPlaceContent PlaceContent
        {
            get
            {
                // Unboxing throws when no placement has been stored.
                return (NativeUIPlaceContent)this.GetBuiltInValue(NativeUIBuiltInProperties.PlaceContent);
            }

            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.PlaceContent, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this grid can receive focus.
        /// </summary>
        public bool IsFocusable
        {
            // Unboxing throws when focusability was never set.
            get => (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.IsFocusable);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.IsFocusable, value);
        }

        /// <summary>
        /// Adds row definition to the grid at specified index.
        /// </summary>
        /// <param name="index">Row index.</param>
        /// <param name="heightType">Height type to use for row height.</param>
        /// <param name="height">Height value based on heightType units.</param>
        internal void AddRowDefinition(int index, NativeUIGridHeightType heightType, double height)
        {
            this.GridBridge.AddRowDefinition(this.MethodTarget, index, heightType, height);
        }

        /// <summary>
        /// Adds row definition to the grid at specified index.
        /// </summary>
        /// <param name="index">Row index.</param>
        /// <param name="heightType">Height type to use for row height.</param>
        /// <param name="height">Height value based on heightType units.</param>
        /// <param name="minHeight">Minimum height of row</param>
        internal void AddRowDefinition(int index, NativeUIGridHeightType heightType, double height, double minHeight)
        {
            // Separate bridge entry point for the minimum-height overload, so each overload maps
            // to exactly one bridge method.
            this.GridBridge.AddRowDefinitionWithMin(this.MethodTarget, index, heightType, height, minHeight);
        }

        /// <summary>
        /// Updates row height at a specified index.
        /// </summary>
        /// <param name="index">Row index.</param>
        /// <param name="heightType">Height type to use for row height.</param>
        /// <param name="height">Height value based on heightType units.</param>
        internal void UpdateRowDefinition(int index, NativeUIGridHeightType heightType, double height)
        {
            this.GridBridge.UpdateRowDefinition(this.MethodTarget, index, heightType, height);
        }

        /// <summary>
        /// Adds column definition to the grid at specified index.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <param name="widthType">width type to use for column width.</param>
        /// <param name="width">Width value based on widthType units.</param>
        internal void AddColumnDefinition(int index, NativeUIGridWidthType widthType, double width)
        {
            this.GridBridge.AddColumnDefinition(this.MethodTarget, index, widthType, width);
        }

        /// <summary>
        /// Adds column definition to the grid at specified index.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <param name="widthType">width type to use for column width.</param>
        /// <param name="width">Width value based on widthType units.</param>
        /// <param name="minWidth">Minimum width of column</param>
        internal void AddColumnDefinition(int index, NativeUIGridWidthType widthType, double width, double minWidth)
        {
            // The minimum-width overload routes to its own bridge method.
            this.GridBridge.AddColumnDefinitionWithMin(this.MethodTarget, index, widthType, width, minWidth);
        }

        /// <summary>
        /// Updates a column definition within the grid.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <param name="widthType">width type to use for column width.</param>
        /// <param name="width">Width value based on widthType units.</param>
        internal void UpdateColumnDefinition(int index, NativeUIGridWidthType widthType, double width)
        {
            this.GridBridge.UpdateColumnDefinition(this.MethodTarget, index, widthType, width);
        }

        /// <summary>
        /// Updates a column definition within the grid.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <param name="widthType">width type to use for column width.</param>
        /// <param name="width">Width value based on widthType units.</param>
        /// <param name="minWidth">Minimum width of column.</param>
        internal void UpdateColumnDefinition(int index, NativeUIGridWidthType widthType, double width, double minWidth)
        {
            // The minimum-width update routes to its own bridge method.
            this.GridBridge.UpdateColumnDefinitionWithMin(this.MethodTarget, index, widthType, width, minWidth);
        }

        /// <summary>
        /// Inserts a column definition into the grid at specified index.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <param name="widthType">width type to use for column width.</param>
        /// <param name="width">Width value based on widthType units.</param>
        internal void InsertColumnDefinition(int index, NativeUIGridWidthType widthType, double width)
        {
            this.GridBridge.InsertColumnDefinition(this.MethodTarget, index, widthType, width);
        }

        /// <summary>
        /// Inserts a column definition into the grid at specified index.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <param name="widthType">width type to use for column width.</param>
        /// <param name="width">Width value based on widthType units.</param>
        /// <param name="minWidth">Minimum width of column</param>
        internal void InsertColumnDefinition(int index, NativeUIGridWidthType widthType, double width, double minWidth)
        {
            this.GridBridge.InsertColumnDefinitionWithMin(this.MethodTarget, index, widthType, width, minWidth);
        }

        /// <summary>
        /// Places a child in a row; positions are stored by the bridge, not by the child.
        /// </summary>
        internal void SetRow(NativeUIComponent currEle, int row)
        {
            this.GridBridge.SetRow(this.MethodTarget, currEle, row);
        }

        internal void SetColumn(NativeUIComponent currEle, int col)
        {
            this.GridBridge.SetColumn(this.MethodTarget, currEle, col);
        }

        /// <summary>
        /// The parameter named col is the number of columns spanned, not a column index.
        /// </summary>
        internal void SetColumnSpan(NativeUIComponent currEle, int col)
        {
            this.GridBridge.SetColumnSpan(this.MethodTarget, currEle, col);
        }

        internal int GetRow(NativeUIComponent child)
        {
            return this.GridBridge.GetRow(this.MethodTarget, child);
        }

        internal int GetColumn(NativeUIComponent child)
        {
            return this.GridBridge.GetColumn(this.MethodTarget, child);
        }

        internal int GetColumnSpan(NativeUIComponent child)
        {
            return this.GridBridge.GetColumnSpan(this.MethodTarget, child);
        }

        internal void RemoveRowDefinition(int index)
        {
            this.GridBridge.RemoveRowDefinition(this.MethodTarget, index);
        }

        internal void RemoveColumnDefinition(int index)
        {
            this.GridBridge.RemoveColumnDefinition(this.MethodTarget, index);
        }

        /// <summary>
        /// Reads back the sizing unit of an existing column, to pair with
        /// GetColumnDefinitionWidthValue when copying or adjusting a column.
        /// </summary>
        internal NativeUIGridWidthType GetColumnDefinitionWidthType(int index)
        {
            return this.GridBridge.GetColumnDefinitionWidthType(this.MethodTarget, index);
        }

        internal double GetColumnDefinitionWidthValue(int index)
        {
            return this.GridBridge.GetColumnDefinitionWidthValue(this.MethodTarget, index);
        }

        /// <summary>
        /// Gets or sets the callback that will be called when the grid has been clicked.
        /// </summary>
        public NativeUIClickedEventHandler Clicked
        {
            get => this._clicked;

            set
            {
                // Reassigning the same click handler is a no-op; a different one replaces the old
                // registration.
                NativeUIClickedEventHandler oldHandler = this._clicked;
                this._clicked = value;
                if (this._clicked != oldHandler)
                {
                    if (oldHandler != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Clicked, oldHandler);
                    }

                    if (this._clicked != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.Clicked, this._clicked);
                    }
                }
            }
        }
    }
}
