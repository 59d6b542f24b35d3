using System;
using System.Windows.Controls;
using System.Windows;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Event trigger that sets the IsExpanded property of the ExpandableFieldItemControl to false on Popup closed event.
    /// </summary>
    [Obsolete("The use of ExpandableFieldItemEventTrigger is deprecated and it may be removed in a future release! It has been replaced by ExpandableFieldItemCommandSource with CommandType of \"Cancel\". See the Remarks section for more details.")]
    public class ExpandableFieldItemEventTrigger : Synetors.Controls.Grids.XamTriggerAction<Button> 
    {
        /// <summary>
        /// Implements the invoke logic - sets the IsExpanded property of the ExpandableFieldItemControl to false.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(Object parameter)
        {
            // Finds the nearest ExpandableFieldItemControl above the button through templated
            // parents. If there is none, the next line throws a NullReferenceException.
            ExpandableFieldItemControl control = TemplatedParentHelper.GetTemplatedParentInstance<ExpandableFieldItemControl>(this.AssociatedObject);
            control.IsExpanded = false;
        }
        
    }
}
