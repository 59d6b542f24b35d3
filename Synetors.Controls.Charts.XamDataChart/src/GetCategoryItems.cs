using System;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a method that retrieves items from the item source grouped by the corrsponding item indices.
    /// </summary>
    /// <param name="orderedStartIndex">Index of the first item in the desired item range.</param>
    /// <param name="orderedEndIndex">Index of the last item in the desired item range.</param>
    [DartWidget]
    [JAVAWidget]
    [KotlinWidget]
    [SwiftWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate object[] GetCategoryItemsHandler(int orderedStartIndex, int orderedEndIndex);
}
