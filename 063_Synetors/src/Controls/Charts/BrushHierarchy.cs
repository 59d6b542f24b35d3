/*
 * Pairs a brush with a nested collection of child entries, so brushes form a tree.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    public class BrushHierarchy
    {
        public Brush Brush { get; set; }
        public BrushHierarchyCollection Children { get; set; }

    }
}
