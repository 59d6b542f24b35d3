/*
 * Declares a contract for recyclable property grid elements, which are told when they are
 * discarded, quiesced or awakened with a PropertyGridItem, plus a ScrollInfo provider and enums
 * for scroll touch actions, bar visibility and scroll amounts.
 */
using Synetors.Controls.Editors;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Editors.Primitives
{
    internal interface IPropertyGridRecyclableElement
    {
        void OnDiscarded();

        void OnQuiesced();

        void OnAwakened(PropertyGridItem item);
    }
}

namespace Synetors.Controls.Primitives
{
    internal interface IScrollInfoProvider
    {
        ScrollInfo ScrollInfo { get; }
    }

    internal enum ScrollInfoTouchAction
    {
        Drag = 0,
        Click = 1
    }

    internal enum ScrollInfoBarVisibility
    {
        Disabled = 0,
        Auto = 1,
        Hidden = 2,
        Visible = 3
    }

    /// <summary>
    /// Each member has an explicit value, so reordering members leaves their numbers unchanged.
    /// </summary>
    internal enum ScrollInfoAmount
    {
        LargeDecrement = 0,
        SmallDecrement = 1,
        NoAmount = 2,
        LargeIncrement = 3,
        SmallIncrement = 4
    }
}
