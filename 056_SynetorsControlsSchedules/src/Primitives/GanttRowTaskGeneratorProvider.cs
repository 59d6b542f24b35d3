using System;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
    /// <summary>
    /// Provider that generates a <see cref="GanttRowTaskGenerator"/>.
    /// </summary>
    internal class GanttRowTaskGeneratorProvider : LayerContentGeneratorProvider<TimescaleAreaBase>
    {
        #region Base Class Overrides

        #region CreateContentGenerator

        /// <summary>
        /// Returns a <see cref="LayerContentGenerator"/> that generates the
        /// content for the specified layer.
        /// </summary>
        /// <param name="presenter">The presenter that needs content
        /// created for it.</param>
        /// <returns>A new <see cref="LayerContentGenerator"/> instance that is capable of generating
        /// content for the specified layer within the <paramref name="presenter" />.</returns>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Extending the <see cref="LayerContentGeneratorProvider"/>
        /// and overriding this method is the fundamental mechanism available for
        /// customizing the appearance within the XamGanttView. Overriding this method
        /// allows you to customize the generated content all the layers within
        /// the presenter including plot areas, column layout, grid, timescaleheader or calendar areas.
        /// </para>
        /// </remarks>
        /// <exception cref="System.NotSupportedException">Thrown for proporties that don't support creating layer content.</exception>
        public override LayerContentGenerator<TimescaleAreaBase> CreateContentGenerator(TimescaleAreaBase presenter)
        {
            GanttTimescaleArea ganttArea = presenter as GanttTimescaleArea;
            if (ganttArea == null)
            {
                // This generator reads members that only GanttTimescaleArea has, so any other
                // presenter is rejected.
                throw new NotSupportedException(String.Format("The generator is only supported for a '{0}'.", typeof(GanttTimescaleArea).Name));
            }

            // Bars are always placed on the predefined Bars layer.
            return new GanttRowTaskGenerator(ganttArea, PredefinedTimescaleLayers.Bars);
        } 
        #endregion // CreateContentGenerator 

        #endregion // Base Class Overrides
    }
}
