/*
 * Holds the staff list the grid shows and raises a change notification whenever that list is
 * replaced. The constructor fills it with three members of four periods each. changeStaffMembers
 * swaps in a new list whose member and period counts are random, with every member given the same
 * number of periods.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace XamDataGridDynamicColumns
{
    public class StaffMemberViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<StaffMember> _staffMembers;

        public ObservableCollection<StaffMember> StaffMembers
        {
            get { return _staffMembers; }
            set
            {
                _staffMembers = value;
                // Binding is notified only when the whole collection is replaced; changing a
                // member or period object raises nothing, since those classes do not notify.
                RaisePropertyChanged("StaffMembers");
            }
        }

        public StaffMemberViewModel()
        {
            PopulateStaffMembers();
        }

        private void PopulateStaffMembers()
        {
            var _random = new Random();
            var staffMembersList = new ObservableCollection<StaffMember>();

            //Constructing 3 staff members
            for (var i = 1; i < 4; i++)
            {
                var staffMember = new StaffMember {Name = string.Format("Name {0}", i), Department = string.Format("Department {0}", i)};

                //4 periods for each staff member
                for (var j = 1; j < 5; j++)
                {
                    // Hours are random from 0 to 159, since the upper bound of Next is exclusive.
                    staffMember.Periods.Add(new Period{ Title = string.Format("Period {0}", j), Hours = _random.Next(0, 160) });
                }
                staffMembersList.Add(staffMember);
            }

            StaffMembers = staffMembersList;
        }

        public void changeStaffMembers()
        {
            var staffMembersList = new ObservableCollection<StaffMember>();
            var _random = new Random();

            // Next returns 1 to 159 and both loops start at 1, so each count ends up one less than
            // drawn; for example, maxPeriods 5 yields Period 1 to Period 4, and a draw of 1 yields
            // none.
            int maxPeriods = _random.Next(1, 160);

            int maxStaffMembers = _random.Next(1, 160);

            for (var i = 1; i < maxStaffMembers; i++)
            {
                var staffMember = new StaffMember { Name = string.Format("Name {0}", i), Department = string.Format("Department {0}", i) };

                for (var j = 1; j < maxPeriods; j++)
                {
                    staffMember.Periods.Add(new Period { Title = string.Format("Period {0}", j), Hours = _random.Next(0, 160) });
                }
                staffMembersList.Add(staffMember);
            }
            StaffMembers = staffMembersList;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, so it is checked before being
            // invoked.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion //INotifyPropertyChanged Members
    }
}
