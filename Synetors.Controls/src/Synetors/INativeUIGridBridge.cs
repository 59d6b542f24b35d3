using System;

namespace Synetors
{
    /// <summary>
    /// Bridge for a .NET object that wraps native UI grid elements.
    /// </summary>
    internal interface INativeUIGridBridge : INativeUIContainerBridge, INativeUIElementBridge
    {
        /// <summary>
        /// Adds a row definition to this grid.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="heightType">The height type. Valid modes are Auto, Value, and Star.</param>
        /// <param name="height">The height. This only applies to Value or Star.</param>
        void AddRowDefinition(Object target, int index, NativeUIGridHeightType heightType, double height);

        /// <summary>
        /// Adds a row definition to this grid with a specified minimum height.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="minHeight">The minimum height.</param>
        /// <param name="heightType">The height type. Valid modes are Auto, Value, and Star.</param>
        /// <param name="height">The height. This only applies to Value or Star.</param>
        void AddRowDefinitionWithMin(Object target, int index, NativeUIGridHeightType heightType, double height, double minHeight);

        /// <summary>
        /// Updates the height type of a row definition.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the row definition to update.</param>
        /// <param name="heightType">The height type.</param>
        /// <param name="height">The height.</param>
        void UpdateRowDefinition(Object target, int index, NativeUIGridHeightType heightType, double height);

        /// <summary>
        /// Adds a column definition to this grid.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="widthType">The width type. Valid modes are Auto, Value, and Star.</param>
        /// <param name="width">The width. This only applies to Value or Star.</param>
        void AddColumnDefinition(Object target, int index, NativeUIGridWidthType widthType, double width);

        /// <summary>
        /// Adds a column definition to this grid with a specified minimum width.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="minWidth">The minimum width.</param>
        /// <param name="widthType">The width type. Valid modes are Auto, Value, and Star.</param>
        /// <param name="width">The width. This only applies to Value or Star.</param>
        void AddColumnDefinitionWithMin(Object target, int index, NativeUIGridWidthType widthType, double width, double minWidth);

        /// <summary>
        /// Updates the width type of a column definition.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the column definition to update.</param>
        /// <param name="widthType">The width type.</param>
        /// <param name="width">The width.</param>
        void UpdateColumnDefinition(Object target, int index, NativeUIGridWidthType widthType, double width);

        /// <summary>
        /// Updates the width type of a column definition with a specified minimum width.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the column definition to update.</param>
        /// <param name="widthType">The width type.</param>
        /// <param name="width">The width.</param>
        /// <param name="minWidth">The minimum width.</param>
        void UpdateColumnDefinitionWithMin(Object target, int index, NativeUIGridWidthType widthType, double width, double minWidth);

        /// <summary>
        /// Inserts a column definition at a provided index.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index to insert the column definitoin at.</param>
        /// <param name="widthType">The width type. Valid modes are Auto, Value, and Star.</param>
        /// <param name="width">The width. This only applies to Value or Star.</param>
        void InsertColumnDefinition(Object target, int index, NativeUIGridWidthType widthType, double width);

        /// <summary>
        /// Inserts a column definition to this grid with a specified minimum width at an index.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index to insert the column definiton at.</param>
        /// <param name="minWidth">The minimum width.</param>
        /// <param name="widthType">The width type. Valid modes are Auto, Value, and Star.</param>
        /// <param name="width">The width. This only applies to Value or Star.</param>
        void InsertColumnDefinitionWithMin(Object target, int index, NativeUIGridWidthType widthType, double width, double minWidth);

        /// <summary>
        /// Sets the row property of a child in the row.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="currEle">The child.</param>
        /// <param name="currRow">The row the child is in.</param>
        void SetRow(Object target, NativeUIComponent currEle, int currRow);

        /// <summary>
        /// Sets the column property of a child in the row.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="currEle">The child.</param>
        /// <param name="col">The column the child is in.</param>
        void SetColumn(Object target, NativeUIComponent currEle, int col);

        /// <summary>
        /// Sets the column span property of an element in the grid.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="currEle">The child.</param>
        /// <param name="col">The column span of the child.</param>
        void SetColumnSpan(Object target, NativeUIComponent currEle, int col);

        /// <summary>
        /// Gets the row an element is in.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="child">The child to obtain the row for.</param>
        /// <returns>The row..</returns>
        int GetRow(Object target, NativeUIComponent child);

        /// <summary>
        /// Gets the column an element is in.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="child">The child to obtain the column for.</param>
        /// <returns>The column.</returns>
        int GetColumn(Object target, NativeUIComponent child);

        /// <summary>
        /// Gets the column span an element is spanning.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="child">The child to otbain the column for.</param>
        /// <returns>The column span.</returns>
        int GetColumnSpan(Object target, NativeUIComponent child);

        /// <summary>
        /// Removes a row definition.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the row definition to remove.</param>
        void RemoveRowDefinition(Object target, int index);

        /// <summary>
        /// Removes a column definition.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the column definition to remove.</param>
        void RemoveColumnDefinition(Object target, int index);

        /// <summary>
        /// Gets the row definitions count.
        /// </summary>
        /// <param name="nativeElement">The target for the element.</param>
        int GetRowDefinitionsCount(Object nativeElement);

        /// <summary>
        /// Gets the column definitions count.
        /// </summary>
        /// <param name="nativeElement">The target for the element.</param>
        int GetColumnDefinitionsCount(Object nativeElement);

        /// <summary>
        /// Gets the column definition width type.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the column.</param>
        NativeUIGridWidthType GetColumnDefinitionWidthType(Object target, int index);

        /// <summary>
        /// Gets the column definition width value. When the column is provided as Value or Star then width is returned in pixel.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the column.</param>
        double GetColumnDefinitionWidthValue(Object target, int index);
    }
}
