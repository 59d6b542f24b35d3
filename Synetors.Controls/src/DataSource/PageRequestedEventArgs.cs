/*
 * Describes one raised page request; its RequestId is what FillPageStart needs to route the filled
 * data back.
 */
namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.WidgetAttribute()]
	public class PageRequestedEventArgs 
	{
		public bool IsSchemaRequest { get; internal set;}
		public int RequestId { get; internal set;}
		public int DataSourceId { get; internal set;}
		public int PageIndex { get; internal set;}
		public int PageSize { get; internal set;}
		
	}
}
