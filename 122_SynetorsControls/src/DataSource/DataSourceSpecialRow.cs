using System.Collections.Generic;

namespace Synetors.Controls.DataSource
{
    public class DataSourceSpecialRow
    {
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public DataSourceRowType RowType { get; set; }

        public object GetValue(string name)
        {
            object value;
            if (_values.TryGetValue(name, out value))
            {
                return value;
            }

            return null;
        }

        public void SetValue(string name, object value)
        {
            _values[name] = value;
        }
    }
}
