using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;
using Synetors.Olap.Data.Xmla;
using Synetors.Olap.Data;

namespace Synetors.Olap.Data.Adomd
{
    /// <summary>
    /// Represents a level of an Adomd hierarchy.
    /// </summary>
    public class Level : Xmla.SqlAnalysisServices2008.Level
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Synetors.Olap.Data.Adomd.Level" /> class.
        /// </summary>
        public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy, int membersCount)
            : base(name, caption, uniqueName, description, depth, parentHierarchy)
        {
            // The member count is not part of the base constructor, so it is set here after base
            // initialization.
            this.MembersCount = membersCount;
        }
    }



    /// <summary>
    /// Represents a measure of an Adomd dimension.
    /// </summary>
    public class Measure : Xmla.SqlAnalysisServices2008.Measure
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Synetors.Olap.Data.Adomd.Measure" /> class.
        /// </summary>
        public Measure(string name, string uniqueName, string caption, string description, string defaultFormat, string groupName,
            AggregatorType aggregatorType) : base(name, uniqueName, caption, description, defaultFormat, groupName, aggregatorType) { }

        /// <summary>
        /// This hides the base property so that only this assembly and derived types can set it,
        /// while reads still return the base value.
        /// </summary>
        public new string MeasureDisplayFolder
        {
            get
            {
                return base.MeasureDisplayFolder;
            }
            protected internal set
            {
                base.MeasureDisplayFolder = value;
            }
        }
    }
}
