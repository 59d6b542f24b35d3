/*
 * Holds the alternative-specific rules being edited. Create builds one AltSpecRuleViewModel per
 * rule, read-only rules first and then editable ones, and wires each one back to IsDirty.
 * AddAltSpecRule opens a NewAltSpecRuleViewModel dialog to pick primary attributes that have no
 * rule yet and appends a blank rule per pick; RemoveAltSpecRule deletes the selected rule after a
 * yes/no prompt. ToModel writes only the editable rules back. Rule models count attributes and
 * levels from one, the view models from zero, and CreateFromRule and ToRule convert between them.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Desktop.Application.Abstractions;
using BRASATEC.Desktop.Wpf.Application;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace BRASATEC.Desktop.Wpf.AltSpecRules;

[ExcludeFromCodeCoverage]
public class AltSpecRulesViewModel : BindableBase
{
    /// <summary>
    /// Zero-based attribute indexes and may be null; passed on so that these attributes are left
    /// out of the conditional options and disabled in the add dialog.
    /// </summary>
    private IEnumerable<int> _excludedattributes;
    /// <summary>
    /// The commands are created here, so instances come only from Create.
    /// </summary>
    private AltSpecRulesViewModel()
    {
        AddAltSpecRuleCommand = new DelegateCommand<object>(AddAltSpecRule);
        RemoveAltSpecRuleCommand = new DelegateCommand(RemoveAltSpecRule);
    }

    /// <summary>
    /// _loading stays true while rules are added, so IsDirty changes made during loading do not
    /// call the dirty action. Afterwards _isdirty is reset through the field, which raises no
    /// change notification.
    /// </summary>
    public static AltSpecRulesViewModel Create(IAlternativeSpecificRuleInfo readonlyaltspecruleinfo, IAlternativeSpecificRuleInfo altspecruleinfo, IAttributeTable attinfo, IUserInteraction userinteraction, Action dirtyaction, IEnumerable<int> excludedattributes = null)
    {
        var vm = new AltSpecRulesViewModel
        {
            _dirtyaction = dirtyaction,
            _attinfo = attinfo,
            _excludedattributes = excludedattributes,
            _userinteraction = userinteraction,
            _loading = true
        };
        vm.AltSpecRules = new ObservableCollection<AltSpecRuleViewModel>();

        // The indexer is read once per position, and Count() is evaluated again on every pass.
        if (readonlyaltspecruleinfo != null && readonlyaltspecruleinfo.Any())
        {
            for (var i = 0; i < readonlyaltspecruleinfo.Count(); i++)
            {
                // The callback captures vm, so an edit in any row of any rule marks the whole list
                // dirty.
                vm.AltSpecRules.Add(AltSpecRuleViewModel.CreateFromRule(readonlyaltspecruleinfo[i], attinfo, excludedattributes, true, () => { vm.IsDirty = true; }));
            }
        }

        if (altspecruleinfo != null && altspecruleinfo.Any())
        {
            for (var i = 0; i < altspecruleinfo.Count(); i++)
            {
                vm.AltSpecRules.Add(AltSpecRuleViewModel.CreateFromRule(altspecruleinfo[i], attinfo, excludedattributes, false, () => { vm.IsDirty = true; }));
            }
        }

        // Needed because each row's ConditionalAttributes initializer in CreateFromRule already
        // calls the dirty callback and sets IsDirty to true.
        vm._isdirty = false;
        vm._loading = false;
        return vm;
    }

    private IAttributeTable _attinfo;
    private IUserInteraction _userinteraction;

    private bool _loading;

    /// <summary>
    /// Any set, even to false, calls the dirty action unless loading and always raises
    /// PropertyChanged.
    /// </summary>
    public bool IsDirty
    {
        get => _isdirty;
        internal set
        {
            _isdirty = value;
            if (!_loading)
                _dirtyaction?.Invoke();
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Host callback; it may be null and is then skipped.
    /// </summary>
    private Action _dirtyaction;

    private bool _isdirty;

    public string ErrorText
    {
        get => _errortext;
        set { _errortext = value; RaisePropertyChanged(); }
    }
    private string _errortext = string.Empty;

    public ObservableCollection<AltSpecRuleViewModel> AltSpecRules { get; private set; }
    /// <summary>
    /// Position in AltSpecRules; -1 means no selection, which RemoveAltSpecRule rejects. It raises
    /// no change notification.
    /// </summary>
    public int SelectedAltSpecIndex { get; set; }

    public DelegateCommand<Object> AddAltSpecRuleCommand { get; private set; }

    /// <summary>
    /// The parameter is treated as a WindowAndGridObject. If Window is set, it owns the dialog;
    /// otherwise the handle of the HwndSource that presents the grid is used as the owner. Continue
    /// is read after ShowWindow returns.
    /// </summary>
    private void AddAltSpecRule(Object parameter)
    {
        // Existing primary indexes are passed so the dialog disables attributes that already have
        // a rule.
        var vm = NewAltSpecRuleViewModel.Create(_attinfo, AltSpecRules.Select(r => r.PrimaryAttributeIndex), _excludedattributes);

        var window = parameter as WindowAndGridObject;
        if (window.Window != null)
            WindowViewLoadService.ShowWindow(vm, true, window.Window);
        else
        {
            var source = (HwndSource)PresentationSource.FromVisual(window.Grid);
            WindowViewLoadService.ShowWindow(vm, true, source.Handle);
        }

        if (vm.Continue)
        {
            // Only checked and enabled attributes are returned, in attribute order, each getting a
            // rule with one empty row per level.
            var atts = vm.GetSelectedAttributes();
            foreach (var i in atts)
            {
                var rule = AltSpecRuleViewModel.CreateNew(_attinfo, i, _excludedattributes, () => { IsDirty = true; });
                AltSpecRules.Add(rule);
            }
            // Set once after all additions, even when the selection was empty.
            IsDirty = true;
            RaisePropertyChanged("AltSpecRules");
        }
    }

    public DelegateCommand RemoveAltSpecRuleCommand { get; private set; }

    private void RemoveAltSpecRule()
    {
        // The check runs before the user is prompted.
        if (SelectedAltSpecIndex == -1)
            throw new Exception("No rule selected to remove.");
        var result = _userinteraction.Present("Are you sure you want to remove this rule?", "Remove Rule", UserInteractionOption.YesNo,
            UserInteractionIcon.None, null);
        // Only No cancels; any other result removes the rule.
        if (result == UserInteractionResult.No)
            return;

        AltSpecRules.RemoveAt(SelectedAltSpecIndex);
        IsDirty = true;
        RaisePropertyChanged("AltSpecRules");
    }

    /// <summary>
    /// A null target is ignored. The target is cleared and then refilled with editable rules only,
    /// so read-only rules, which came from the other info passed to Create, are never written into
    /// it.
    /// </summary>
    public void ToModel(IAlternativeSpecificRuleInfo altspecruleinfo)
    {
        if (altspecruleinfo == null)
            return;
        altspecruleinfo.Clear();
        foreach (var rule in AltSpecRules)
        {
            if (rule.IsReadOnly)
                continue;
            var axn = rule.ToRule();
            altspecruleinfo.Add(axn);
        }
    }
}

/// <summary>
/// One rule: a primary attribute, one row per level of it, and for each row the conditional
/// attributes chosen from PossibleConditionalAttributes.
/// </summary>
[ExcludeFromCodeCoverage]
public class AltSpecRuleViewModel : BindableBase
{
    public bool IsReadOnly { get; private set; }
    public int PrimaryAttributeIndex { get; private set; }
    public string PrimaryAttributeLabel { get; private set; }
    public List<LabelDisplayOption> PossibleConditionalAttributes { get; private set; }
    public ObservableCollection<AltSpecRuleRowViewModel> Rows { get; private set; }

    private AltSpecRuleViewModel()
    {
    }

    /// <summary>
    /// att is zero-based. The options are every attribute except the primary and the excluded ones;
    /// for example, with 4 attributes, primary 1 and excluded {3}, the options are 0 and 2. Each
    /// level i gets an empty row with Index i.
    /// </summary>
    public static AltSpecRuleViewModel CreateNew(IAttributeTable attinfo, int att, IEnumerable<int> excludedattributes, Action dirtyaction)
    {
        var vm = new AltSpecRuleViewModel()
        {
            IsReadOnly = false,
            PrimaryAttributeIndex = att,
            PrimaryAttributeLabel = attinfo[att].Label
        };
        vm.PossibleConditionalAttributes = new List<LabelDisplayOption>();
        for (var x = 0; x < attinfo.Count; x++)
        {
            if (excludedattributes == null || !excludedattributes.Contains(x))
            {
                if (x != vm.PrimaryAttributeIndex)
                {
                    vm.PossibleConditionalAttributes.Add(new LabelDisplayOption()
                    {
                        Label = attinfo[x].Label,
                        Index = x
                    });
                }
            }
        }
        vm.Rows = new ObservableCollection<AltSpecRuleRowViewModel>();
        for (var i = 0; i < (attinfo)[att].Count; i++)
        {
            var row = new AltSpecRuleRowViewModel()
            {
                DirtyAction = dirtyaction, 
                Index = i,
                Level = (attinfo)[att][i].Label,
            };
            // Adding or removing a conditional attribute in the row calls the dirty callback.
            row.ConditionalAttributes.CollectionChanged += (sender, e) => 
                row.DirtyAction?.Invoke();
            vm.Rows.Add(row);
        }
        return vm;
    }

    /// <summary>
    /// The rule's primary attribute, level keys and conditional attributes are one-based and are
    /// each reduced by one. For example, PrimaryAttribute 3 gives index 2, level key 2 gives row
    /// Index 1, and conditionals {1, 4} give indexes 0 and 3.
    /// </summary>
    public static AltSpecRuleViewModel CreateFromRule(AlternativeSpecificRule rule, IAttributeTable attinfo, IEnumerable<int> excludedattributes, bool isreadonly, Action dirtyaction)
    {
        var vm = new AltSpecRuleViewModel()
        {
            IsReadOnly = isreadonly,
            PrimaryAttributeIndex = rule.PrimaryAttribute - 1, 
            PrimaryAttributeLabel = attinfo[rule.PrimaryAttribute - 1].Label
        };
        vm.PossibleConditionalAttributes = new List<LabelDisplayOption>();
        for (var x = 0; x < attinfo.Count; x++)
        {
            if (excludedattributes == null || !excludedattributes.Contains(x))
            {
                if (x != vm.PrimaryAttributeIndex)
                {
                    vm.PossibleConditionalAttributes.Add(new LabelDisplayOption()
                    {
                        Label = attinfo[x].Label,
                        Index = x
                    });
                }
            }
        }
        vm.Rows = new ObservableCollection<AltSpecRuleRowViewModel>();
        // Rows are built only for levels present as keys in the rule, in the dictionary's key
        // order; each row keeps its level's index, which ToRule writes back.
        foreach (var att in rule.ConditionalAttsByLevel.Keys)
        {
            // DirtyAction is assigned before ConditionalAttributes, so the setter already calls it
            // here; the handler below is attached to this same collection.
            var row = new AltSpecRuleRowViewModel()
            {
                DirtyAction = dirtyaction,
                Index = att - 1,
                Level = attinfo[rule.PrimaryAttribute - 1][att - 1].Label,
                ConditionalAttributes = new ObservableCollection<LabelDisplayOption>(rule.ConditionalAttsByLevel[att].Select(x =>
                    new LabelDisplayOption()
                    {
                        Index = x - 1, // The LabelDisplayOption Index is zero-based.
                        Label = attinfo[x - 1].Label,
                    }))
            };
            row.ConditionalAttributes.CollectionChanged += (sender, e) => 
                row.DirtyAction?.Invoke();

            vm.Rows.Add(row);
        }
        return vm;
    }

    public AlternativeSpecificRule ToRule()
    {
        var axn = new AlternativeSpecificRule();
        // Converts back to one-based numbering: a row with level index i becomes level i + 1, and
        // each conditional index x becomes x + 1, so index 0 is stored as 1.
        axn.PrimaryAttribute = PrimaryAttributeIndex + 1;
        axn.ConditionalAttsByLevel = new SortedDictionary<int, SortedSet<int>>();
        // Every row yields a key, even one with no conditional attributes, which maps to an empty
        // set; duplicate indexes collapse in the SortedSet.
        for (var i = 0; i < Rows.Count(); i++)
        {
            var l = Rows[i].Index + 1;
            axn.ConditionalAttsByLevel[l] = new SortedSet<int>(Rows[i].ConditionalAttributes.Select(x => x.Index + 1));
        }
        return axn;
    }

    /// <summary>
    /// Equality and hashing use Index only and ignore Label, so collection lookups match options by
    /// attribute index.
    /// </summary>
    public class LabelDisplayOption : IEquatable<LabelDisplayOption>
    {
        public string Label { get; set; }
        public int Index { get; set; }

        public bool Equals(LabelDisplayOption other)
        {
            return Index == other.Index;
        }

        public override int GetHashCode()
        {
            return 0x1234 + Index;
        }

        public override bool Equals(object obj)
        {
            if (obj is LabelDisplayOption other)
                return Equals(other);
            // Any other object falls back to reference equality.
            return base.Equals(obj);
        }
    }


    /// <summary>
    /// Level is the level's label, and Index is its zero-based position within the primary
    /// attribute.
    /// </summary>
    public class AltSpecRuleRowViewModel : BindableBase
    {
        public string Level { get; set; }
        public int Index { get; set; }

        private ObservableCollection<LabelDisplayOption> _conditionalattributes = new ObservableCollection<LabelDisplayOption>();
        public ObservableCollection<LabelDisplayOption> ConditionalAttributes
        {
            get => _conditionalattributes;
            set
            {
                _conditionalattributes = value;
                RaisePropertyChanged();
                // Replacing the collection raises PropertyChanged and calls the dirty callback.
                DirtyAction?.Invoke();
            }
        }

        internal Action DirtyAction { get; set; }

        /// <summary>
        /// Joins the labels with " | "; for example, two options labelled A and B give "A | B".
        /// </summary>
        public string ReadOnlyConditionalAttributes
        {
            get => string.Join(" | ", _conditionalattributes.Select(x => x.Label));
        }
    }
}
