/*
 * Holds the texts and the per-attribute current and proposed values for a dialog asking whether to
 * apply new level labels and values. Both commands record the answer in ShouldApply and close the
 * window passed as the command parameter. The properties raise no change notification, so they
 * must be filled before the view binds to them.
 */
using System.Collections.Generic;
using BRASATEC.Desktop.Wpf.Application;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class LevelLabelsAndValuesOverrideViewModel : ViewModelBase
    {
        /// <summary>
        /// One attribute's side-by-side comparison. Each dictionary maps a display string to the
        /// brush used to draw it, for the current and the proposed side.
        /// </summary>
        internal class ValuesViewModel : ViewModelBase
        {
           
            public string AttributeLabel { get; set; }
            public Dictionary<string, Brush> CurrentValues { get; set; }
            public Dictionary<string, Brush> ProposedValues { get; set; }
            public IEnumerable<string> CurrentLabels { get; set; }
            public string CurrentValuesHeaderText { get; set; }
            public string ProposedValuesHeaderText { get; set; }

          
        }
        public BasicCommand ApplyNewValuesCommand { get; private set; }
        public BasicCommand RejectNewValuesCommand { get; private set; }
        public LevelLabelsAndValuesOverrideViewModel()
        {
            ApplyNewValuesCommand = new BasicCommand(ApplyNewValues);
            RejectNewValuesCommand = new BasicCommand(RejectNewValues);
        }

        /// <summary>
        /// ShouldApply is set before the window closes, so the caller sees the answer once the
        /// dialog returns. A parameter that is not a Window throws.
        /// </summary>
        private void ApplyNewValues(object obj)
        {
            ShouldApply = true;
            Window win = (Window)obj;
            win.Close();
        }

        private void RejectNewValues(object obj)
        {
            ShouldApply = false;
            Window win = (Window)obj;
            win.Close();
        }

        public ObservableCollection<ValuesViewModel> ValuesInfo { get; set; }
        public string TitleText { get; set; }
        public string HeaderText { get; set; }
        public string PromptText { get; set; }
        public string ExtraNoteText { get; set; }
        /// <summary>
        /// Defaults to false, so closing the window without either command reads as a rejection.
        /// </summary>
        public bool ShouldApply { get; set; }
    }
}
