/*
 * Holds one period's title and hour count, shown as one grid column.
 */
namespace XamDataGridDynamicColumns
{
    public class Period
    {
        public string Title { get; set; }
        public int Hours { get; set; }
    }
}
