/*
 * Five factories each produce the generator for one layer of a timescale area. The drag and
 * non-working-time providers hand creation back to the area itself, so they work with any area
 * type. The other three build a Gantt-specific generator directly and accept only a
 * GanttTimescaleArea. A new generator has no panel until ElementLayerPanel.AddGenerator attaches
 * it.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
	internal class DragLayerGeneratorProvider: LayerContentGeneratorProvider<TimescaleAreaBase>
	{
		public override LayerContentGenerator<TimescaleAreaBase> CreateContentGenerator(TimescaleAreaBase presenter)
		{
			return presenter.CreateDragLayerGenerator();
		}
	}

	internal class NonWorkingTimeGeneratorProvider : LayerContentGeneratorProvider<TimescaleAreaBase>
	{
		public override LayerContentGenerator<TimescaleAreaBase> CreateContentGenerator(TimescaleAreaBase presenter)
		{
			return presenter.CreateNonWorkingTimeGenerator();
		}
	}
    internal class GanttRowBackgroundGeneratorProvider : LayerContentGeneratorProvider<TimescaleAreaBase>
    {
        public override LayerContentGenerator<TimescaleAreaBase> CreateContentGenerator(TimescaleAreaBase presenter)
        {
            // The as-cast yields null for a non-Gantt area and also for a null presenter, so both
            // cases throw NotSupportedException below rather than a NullReferenceException.
            GanttTimescaleArea presenterAsGantt = presenter as GanttTimescaleArea;

            if (presenterAsGantt == null)
                throw new System.NotSupportedException( string.Format( "The generator is only supported for a '{0}'.", typeof(GanttTimescaleArea).Name));

            return new GanttRowBackgroundGenerator(presenterAsGantt, PredefinedGanttLayers.GanttRows);
        }
    }

    internal class GanttRowTaskGeneratorProvider : LayerContentGeneratorProvider<TimescaleAreaBase>
    {
        public override LayerContentGenerator<TimescaleAreaBase> CreateContentGenerator(TimescaleAreaBase presenter)
        {
            GanttTimescaleArea presenterAsGantt = presenter as GanttTimescaleArea;

            if ( presenterAsGantt == null ) 
                throw new System.NotSupportedException( string.Format( "The generator is only supported for a '{0}'.", typeof( GanttTimescaleArea ).Name ) );

            // Task bars use the shared timescale Bars layer, while the row background and the
            // dependency lines use Gantt layers.
            return new GanttRowTaskGenerator(presenterAsGantt, PredefinedTimescaleLayers.Bars);
        }
    }

    internal class TaskDependencyLineGeneratorProvider : LayerContentGeneratorProvider<TimescaleAreaBase>
	{
		public override LayerContentGenerator<TimescaleAreaBase> CreateContentGenerator( TimescaleAreaBase presenter )
		{
			GanttTimescaleArea presenterAsGantt = presenter as GanttTimescaleArea;
		
			if (null == presenterAsGantt ) 
				throw new System.NotSupportedException( string.Format( "The generator is only supported for a '{0}'.", typeof( GanttTimescaleArea ).Name ) );

			return new TaskDependencyLineGenerator( presenterAsGantt, PredefinedGanttLayers.TaskDependencyLines );
		}
	}
}
