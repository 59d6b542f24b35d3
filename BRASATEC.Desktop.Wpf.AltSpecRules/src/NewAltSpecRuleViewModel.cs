/*
 * Backs the dialog that picks primary attributes for new rules. Create lists every attribute as an
 * unchecked checkbox and disables those that already have a rule or are excluded. Any checkbox
 * change sets HaveCheckboxesChanged, which the save command observes to re-run CanCloseWindowSave.
 * Save sets Continue and closes the window, after which the caller reads GetSelectedAttributes.
 * Cancel only closes, so Continue stays false.
 */
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Desktop.Wpf.Application;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace BRASATEC.Desktop.Wpf.AltSpecRules;

[ExcludeFromCodeCoverage]
internal class NewAltSpecRuleViewModel : BindableBase
{
    private NewAltSpecRuleViewModel()
    {
        CloseWindowSaveCommand = new DelegateCommand<Window>(CloseWindowSave, CanCloseWindowSave).ObservesProperty(() => HaveCheckboxesChanged);
        CloseWindowCancelCommand = new DelegateCommand<Window>(CloseWindowCancel);
    }

    public static NewAltSpecRuleViewModel Create(IAttributeTable attinfo, IEnumerable<int> existingprimaries, IEnumerable<int> excludedattributes)
    {
        var vm = new NewAltSpecRuleViewModel();
        vm.ListAttributes = new ObservableCollection<CheckBoxOption>();
        for (var i = 0; i < attinfo.Count; i++)
        {
            var enabled = !existingprimaries.Contains(i);
            if (excludedattributes != null && excludedattributes.Contains(i))
                enabled = false;
            var item = new CheckBoxOption(attinfo[i].Label, false, i, enabled);
            // Each change flags the view model, and the item's IsDirty is then cleared.
            item.IsDirtyChanged += (sender, args) =>
            {
                vm.HaveCheckboxesChanged = true;
                item.IsDirty = false;
            };
            vm.ListAttributes.Add(item);
        }
        return vm;
    }

    private bool _haveCheckboxesChanged;
    public bool HaveCheckboxesChanged
    {
        get => _haveCheckboxesChanged;
        set
        {
            if (value != _haveCheckboxesChanged)
            {
                SetProperty(ref _haveCheckboxesChanged, value);
                RaisePropertyChanged();
            }
        }
    }

    public bool Continue { get; private set; }
    public string ErrorText { get; private set; }

    private ObservableCollection<CheckBoxOption> _selectedattributes = new ObservableCollection<CheckBoxOption>();
    public ObservableCollection<CheckBoxOption> ListAttributes
    {
        get => _selectedattributes;
        set
        {
            _selectedattributes = value;
            RaisePropertyChanged();
        }
    }

    public IEnumerable<int> GetSelectedAttributes()
    {
        foreach (var itm in ListAttributes)
        {
            // Disabled items are skipped even when checked.
            if (itm.IsChecked && itm.IsEnabled)
                yield return itm.Index;
        }
    }

    #region Close Window Commands

    public DelegateCommand<System.Windows.Window> CloseWindowSaveCommand { get; private set; }
    /// <summary>
    /// Runs when HaveCheckboxesChanged changes. It puts the flag back to false, so the next
    /// checkbox change flips it to true again and triggers a new check. ErrorText is raised by hand
    /// because its setter does not notify.
    /// </summary>
    private bool CanCloseWindowSave(System.Windows.Window e)
    {
        HaveCheckboxesChanged = false;
        var anyselected = ListAttributes.Count(x => x.IsChecked) > 0;
        if (!anyselected)
            ErrorText = "Please select one or more attributes.";
        else
            ErrorText = string.Empty;
        RaisePropertyChanged("ErrorText");
        return (anyselected);
    }
    private void CloseWindowSave(System.Windows.Window window)
    {
        // Continue is set before closing so the caller sees it when the dialog returns.
        UIServices.SetBusyState();
        Continue = true;
        window?.Close();
    }
    public DelegateCommand<System.Windows.Window> CloseWindowCancelCommand { get; private set; }
    private void CloseWindowCancel(System.Windows.Window window)
    {
        window?.Close();
    }

    #endregion
}
