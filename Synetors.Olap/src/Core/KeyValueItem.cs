/*
 * A mutable pair of a string key and a string value.
 */
namespace Synetors.Olap.Core
{
    internal class KeyValueItem
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
