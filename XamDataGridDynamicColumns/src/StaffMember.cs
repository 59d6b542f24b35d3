/*
 * One staff row: department, name and an ordered period list, which starts empty so periods can be
 * added directly.
 */
using System.Collections.Generic;

namespace XamDataGridDynamicColumns
{
    public class StaffMember
    {
        public string Department { get; set; }
        public string Name { get; set; }
        public IList<Period> Periods { get; set; }

        public StaffMember()
        {
            Periods = new List<Period>();
        }
    }
}
