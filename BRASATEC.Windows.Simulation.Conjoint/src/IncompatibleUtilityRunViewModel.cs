/*
 * Prepares, for a dialog, how a newly supplied attribute set differs from the current one: the
 * attribute totals and the level count of each attribute. The constructor copies both
 * IAttributeInfo objects into read-only properties and a row list. The close command expects the
 * window as its parameter.
 */
using System;
using System.Collections.ObjectModel;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Data.Conjoint;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class IncompatibleUtilityRunViewModel : ViewModelBase
    {
        /// <summary>
        /// One row of the comparison. NewNumLevels is text so that "N/A" can stand for an attribute
        /// the new set lacks.
        /// </summary>
        public class IncompatibleAttributesInfo
        {
            public string AttName {get; set;}
            public int CurrentNumLevels {get;set;}
            public string NewNumLevels {get; set;}
        }
        public BasicCommand CloseCommand { get; private set; }
        public int CurrentNumAttributes { get; private set; }
        public int NewNumAttributes { get; private set; }
        /// <summary>
        /// Includes a leading tab. Example: 5 current and 4 new give "\tExpected: 5, Actual: 4.".
        /// </summary>
        public string AttributesMismatchText { get { return String.Format("\tExpected: {0}, Actual: {1}.", CurrentNumAttributes, NewNumAttributes); } }
        public bool ShowIncorrectNumberAttributes { get { return !(CurrentNumAttributes == NewNumAttributes); } }
        /// <summary>
        /// The level section starts expanded only when the attribute totals agree; otherwise the
        /// count mismatch is shown instead.
        /// </summary>
        public bool LevelCountsExpanded { get { return !ShowIncorrectNumberAttributes; } }
        public ObservableCollection<IncompatibleAttributesInfo> IncompatibleAttributesInfos { get; set; }

        private IAttributeInfo m_oCurrentAttInfo;
        private IAttributeInfo m_oNewAttInfo;


        public IncompatibleUtilityRunViewModel(IAttributeInfo curInfo, IAttributeInfo newInfo)
        {
            CloseCommand = new BasicCommand(this.Close);
            m_oCurrentAttInfo = curInfo;
            m_oNewAttInfo = newInfo;

            CurrentNumAttributes = m_oCurrentAttInfo.AttributeCount;
            NewNumAttributes = m_oNewAttInfo.AttributeCount;

            IncompatibleAttributesInfos = new ObservableCollection<IncompatibleAttributesInfo>();
            // Rows follow the current attributes only. Example: 5 current and 3 new give "N/A" for
            // rows 3 and 4. New attributes beyond the current count get no row.
            for (int i = 0; i < m_oCurrentAttInfo.AttributeCount; i++)
            {
                var tmp = new IncompatibleAttributesInfo()
                {
                    AttName = m_oCurrentAttInfo.GetAttributeLabel(i),
                    CurrentNumLevels = m_oCurrentAttInfo.GetAttributeLevelCount(i),
                    NewNumLevels = (i < NewNumAttributes) ? m_oNewAttInfo.GetAttributeLevelCount(i).ToString() : "N/A"
                };
                IncompatibleAttributesInfos.Add(tmp);
            }

            RaisePropertyChanged("CurrentNumAttributes");
            RaisePropertyChanged("NewNumAttributes");
            RaisePropertyChanged("IncompatibleAttributesInfos");
            
        }

        private void Close(object obj)
        {
            // A parameter that is not a Window throws InvalidCastException; null throws at Close.
            Window win = (Window)obj;
            win.Close();
        }
    }
}
