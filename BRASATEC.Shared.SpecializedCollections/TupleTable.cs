using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace BRASATEC.Shared.SpecializedCollections
{
    /// <summary>
    /// A table of values keyed by tuples (one key per source), e.g. prices keyed by the levels of
    /// the participating attributes. Sources names what each position of a tuple stands for.
    /// </summary>
    [XmlRoot("TupleTable")]
    public class TupleTable<TKey, TIndex, TValue> : MultiKeyDictionary<TKey, TValue>
    {
        public TupleTable() { }

        public TupleTable(IEnumerable<TIndex> sources)
        {
            Sources = sources.ToArray();
        }

        public TIndex[] Sources { get; private set; } = new TIndex[0];

        protected override void ReadBody(XmlReader reader)
        {
            if (reader.IsStartElement("sources"))
                Sources = XmlItems.Read<TIndex[]>(reader, "sources");
        }

        protected override void WriteBody(XmlWriter writer)
        {
            XmlItems.Write(writer, "sources", Sources);
        }
    }
}
