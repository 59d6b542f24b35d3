/*
 * Turns an exercise's prohibited combinations into editable grid rows and back. Create builds one
 * row for each concept, with a cell for each attribute label, and gives the rows of each
 * prohibition a shared colour and first/last marks. The commands then add or delete whole
 * prohibitions and set IsDirty. ToModel regroups the rows into combinations by their IsFirst
 * marks. FromViewModel replaces a manager's contents with that result. Cancel clears IsDirty
 * before closing; Save leaves it as it is.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// The prohibitions screen: one row for each concept of each prohibited combination, with a
    /// column for each attribute holding the level label (blank when the concept leaves the
    /// attribute out). The rows of one prohibition share a colour and are marked first and last.
    /// In the model, as the engine reads it, attributes and levels are numbered from 1.
    /// </summary>
    internal class ProhibitionsViewModel : ViewModelBase
    {
        /// <summary>
        /// Stands for level -1 in both directions: AddRows writes it for -1, and ToModel reads it
        /// back as -1. A real level with this exact label would also come back as -1.
        /// </summary>
        private const string AllLevels = "All Levels";
        /// <summary>
        /// Prohibitions alternate between these two colours in the order they appear.
        /// </summary>
        private static readonly Brush[] GroupColors = { Brushes.White, Brushes.WhiteSmoke };

        private IAttributeInfo attinfo;
        private bool isdirty;

        /// <summary>
        /// Every editing command is disabled when read-only. Delete also needs the row it was
        /// invoked on as its parameter.
        /// </summary>
        private ProhibitionsViewModel()
        {
            AddProhibitionCommand = new BasicCommand(AddProhibition, o => !IsReadOnly);
            DeleteProhibitionCommand = new BasicCommand(DeleteProhibition, o => !IsReadOnly && o is ProhibitionRowItem);
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, o => !IsReadOnly);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        public static ProhibitionsViewModel Create(IConjointExerciseInfo exercise, bool isreadonly)
        {
            var vm = new ProhibitionsViewModel { attinfo = exercise.AttributeInfo, IsReadOnly = isreadonly };
            // Gives the collection one empty-string column for each attribute label, so the
            // columns exist even when there are no prohibitions.
            var template = new ProhibitionRowItem();
            for (int a = 0; a < vm.attinfo.AttributeCount; a++)
            {
                template[vm.attinfo.GetAttributeLabel(a)] = string.Empty;
            }

            vm.Prohibitions = new ProhibitionRowItemCollection(template);
            // If LocalProhibitionInfo is not a sequence of ProhibitedCombination, no rows are
            // loaded.
            foreach (var prohibition in (exercise.LocalProhibitionInfo as IEnumerable<ProhibitedCombination>) ?? Enumerable.Empty<ProhibitedCombination>())
            {
                vm.AddRows(prohibition.Concepts);
            }
            // Subscribed only after loading, so the initial rows do not mark the screen dirty; any
            // later cell edit does.
            vm.Prohibitions.DictionaryValueChanged += (sender, e) => vm.IsDirty = true;
            return vm;
        }

        public ProhibitionRowItemCollection Prohibitions { get; private set; }

        public bool IsReadOnly { get; private set; }

        public bool IsDirty
        {
            get { return isdirty; }
            private set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");
            }
        }

        private void AddRows(AttributeLevelPair[][] concepts)
        {
            // Counts the prohibitions already present. For example, with two before it, the new
            // one gets index 2 % 2 = 0, which is White.
            var color = GroupColors[Prohibitions.Count(r => r.IsFirst) % GroupColors.Length];
            for (int c = 0; c < concepts.Length; c++)
            {
                var row = new ProhibitionRowItem();
                // Blanks every column first, so an attribute the concept leaves out shows an empty
                // cell.
                foreach (var key in Prohibitions.GetDynamicMemberNames())
                {
                    row[key] = string.Empty;
                }
                foreach (var pair in concepts[c])
                {
                    // The model numbers attributes and levels from 1. For example, Attribute 2
                    // Level 3 writes the level label at index 2 of attribute index 1.
                    row[attinfo.GetAttributeLabel(pair.Attribute - 1)] = pair.Level == -1 ? AllLevels : attinfo.GetAttributeLevelLabel(pair.Attribute - 1, pair.Level - 1);
                }
                row.GroupColor = color;
                // A one-concept prohibition has a single row that is both first and last.
                row.IsFirst = c == 0;
                row.IsLast = c == concepts.Length - 1;
                Prohibitions.Add(row);
            }
        }

        /// <summary>
        /// The prohibitions as the rows now hold them: a row marked first starts a prohibition, and
        /// a blank cell leaves its attribute out of the concept.
        /// </summary>
        public IEnumerable<ProhibitedCombination> ToModel()
        {
            // Collects the concepts of the prohibition being read. It is emitted when the next
            // first row appears, or at the end. The method runs lazily, so the rows are read when
            // the result is enumerated.
            var concepts = new List<AttributeLevelPair[]>();
            foreach (var row in Prohibitions)
            {
                if (row.IsFirst && concepts.Count > 0)
                {
                    yield return new ProhibitedCombination { Concepts = concepts.ToArray() };
                    concepts.Clear();
                }

                var pairs = new List<AttributeLevelPair>();
                for (int a = 0; a < attinfo.AttributeCount; a++)
                {
                    var label = row[attinfo.GetAttributeLabel(a)] as string;
                    if (!string.IsNullOrEmpty(label))
                    {
                        // The level number is the label's position among the attribute's level
                        // labels, plus one.
                        pairs.Add(new AttributeLevelPair { Attribute = a + 1, Level = label == AllLevels ? -1 : attinfo.GetAttributeLevelLabels(a).ToList().IndexOf(label) + 1 });
                    }
                }
                // A row whose cells are all blank still adds a concept with no pairs.
                concepts.Add(pairs.ToArray());
            }

            // Emits the last prohibition. With no rows at all, nothing is returned.
            if (concepts.Count > 0)
            {
                yield return new ProhibitedCombination { Concepts = concepts.ToArray() };
            }
        }

        internal void FromViewModel(IProhibitedCombinationInfo prohibitions)
        {
            // The argument must be a ProhibitionsManager, or the cast throws. Clear followed by
            // AddRange replaces everything it held.
            var manager = (ProhibitionsManager)prohibitions;
            manager.Clear();
            manager.AddRange(ToModel());
        }

        public BasicCommand AddProhibitionCommand { get; private set; }

        /// <summary>
        /// Adds a prohibition of two blank concepts for the user to fill in.
        /// </summary>
        private void AddProhibition(object parameter)
        {
            // Two empty concepts give two blank rows, marked first and last, in the next
            // alternating colour.
            AddRows(new[] { new AttributeLevelPair[0], new AttributeLevelPair[0] });
            IsDirty = true;
        }

        public BasicCommand DeleteProhibitionCommand { get; private set; }

        /// <summary>
        /// Deletes the prohibition the given row belongs to.
        /// </summary>
        private void DeleteProhibition(object parameter)
        {
            // For rows [F, x, L, F, L], deleting index 1 walks back to 0. It then removes at 0
            // three times, until the row at 0 is marked first again.
            int index = Prohibitions.IndexOf((ProhibitionRowItem)parameter);
            int first = index;
            // The first > 0 guard stops the walk at the top row.
            while (first > 0 && !Prohibitions[first].IsFirst)
            {
                first--;
            }
            do
            {
                Prohibitions.RemoveAt(first);
            }
            while (first < Prohibitions.Count && !Prohibitions[first].IsFirst);
            IsDirty = true;
        }

        public BasicCommand CloseWindowSaveCommand { get; private set; }

        private void CloseWindowSave(object parameter)
        {
            (parameter as Window)?.Close();
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }

        private void CloseWindowCancel(object parameter)
        {
            // Cleared so that a cancelled session does not read as changed.
            IsDirty = false;
            (parameter as Window)?.Close();
        }
    }
}
