/*
 * Edits a scenario's search engine settings in a dialog. Create copies the scenario's settings
 * into bindable item collections, and each item reports edits back through callbacks that set
 * IsDirty. CanCloseWindowSave validates the whole form whenever the save command's CanExecute
 * runs, writing the first failing rule into ErrorText. FromViewModel writes the edited values into
 * a SearchEngineSettings and assumes that validation has passed. ObjectiveLimitItem.ChangeAction
 * is static, so it reports to whichever view model was created last.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint {
  internal class SearchSettingsViewModel : ViewModelBase, IPersistUIStateInfo
  {
    /// <summary>
    /// Culture used to check NumberLimit in CanCloseWindowSave; Create replaces the invariant
    /// default.
    /// </summary>
    private CultureInfo locale = CultureInfo.InvariantCulture;

    private bool isreadonly;

    /// <summary>
    /// Copied from the scenario in Create and not edited here; it is only read to reject several
    /// objectives under the Grid algorithm.
    /// </summary>
    private SearchAlgorithm algorithm = SearchAlgorithm.Exhaustive;

    private ObservableCollection<ObjectiveItem> objectives;

    private ObservableCollection<ObjectiveLimitItem> objectivelimits;

    private bool limitresults = true;

    private string numberlimit = "100";

    private ObservableCollection<StaticIncludeItem> staticincludes;

    /// <summary>
    /// These bounds are overwritten in Create by the limits that IntegerSettingAttribute declares
    /// for GridReplications. They drive both the range check and its error message.
    /// </summary>
    private int gridrepmin = 1;

    private int gridrepmax = 100;

    private string gridreplications = "10";

    /// <summary>
    /// Instances come only from Create. The save command's CanExecute is the validation routine, so
    /// it sets ErrorText as a side effect.
    /// </summary>
    private SearchSettingsViewModel()
      : base() {
      this.CloseWindowSaveCommand = new BasicCommand(this.CloseWindowSave, this.CanCloseWindowSave);
      this.CloseWindowCancelCommand = new BasicCommand(this.CloseWindowCancel);
    }

    /// <summary>
    /// Objectives always hold four items in the order Share, Revenue, Profit, Volume. The Share
    /// label comes from the simulation method's report title, not from its description.
    /// </summary>
    public static SearchSettingsViewModel Create(Analysis.Simulation.Conjoint.IConjointExerciseInfo exercise, IConjointScenario scenario, CultureInfo locale, bool isreadonly) {
      
      SearchSettingsViewModel vm = new SearchSettingsViewModel();

      vm.isreadonly = isreadonly;
      vm.locale = locale;
      vm.algorithm = scenario.Settings.SearchSettings.SearchAlgorithm;
      SearchEngineSettings searchsettings = scenario.Settings.SearchSettings;
      ObservableCollection<ObjectiveItem> objectives = new ObservableCollection<ObjectiveItem> {
        new ObjectiveItem(() => { vm.IsDirty = true;}) {
          Objective=ObjectiveFunction.Share,
          Label=scenario.Settings.SimulationMethod.ToReportTitle(true),
          Checked=searchsettings.Objectives.Contains(ObjectiveFunction.Share)},
        new ObjectiveItem(() => { vm.IsDirty = true;}) {
          Objective=ObjectiveFunction.Revenue,
          Label=ObjectiveFunction.Revenue.ToDescription(),
          Checked=searchsettings.Objectives.Contains(ObjectiveFunction.Revenue)},
        new ObjectiveItem(() => { vm.IsDirty = true;}) {
          Objective=ObjectiveFunction.Profit,
          Label=ObjectiveFunction.Profit.ToDescription(),
          Checked=searchsettings.Objectives.Contains(ObjectiveFunction.Profit)},
        new ObjectiveItem(() => { vm.IsDirty = true;}) {
          Objective=ObjectiveFunction.Volume,
          Label=ObjectiveFunction.Volume.ToDescription(),
          Checked=searchsettings.Objectives.Contains(ObjectiveFunction.Volume)},
      };
      vm.Objectives = objectives;
      ObservableCollection<ObjectiveLimitItem> objectivelimits = new ObservableCollection<ObjectiveLimitItem>();
      if (searchsettings.ObjectiveLimits != null)
      {
        foreach (var ol in searchsettings.ObjectiveLimits)
        {
          objectivelimits.Add(new ObjectiveLimitItem {
            Objective = ol.Objective.ToDescription(),
            PerUnit = ol.PerUnit,
            Minimum = ol.Minimum,
            Maximum = ol.Maximum,
          });
        }
      }
      // This catches rows being added or removed; edits inside an existing row go through
      // ChangeAction instead.
      objectivelimits.CollectionChanged += (sender, e) => { vm.IsDirty = true; };
      // ChangeAction is static, so each Create replaces the handler with one for this view model.
      ObjectiveLimitItem.ChangeAction = (() => {
        vm.IsDirty=true;
        // Reset the collection, forcing the grid to display the latest objective labels if necessary.
        var currentobjlimits = vm.ObjectiveLimits;
        // Going through null makes both assignments differ from the stored value, so each one
        // passes the setter's check and raises a notification.
        vm.ObjectiveLimits=null;
        vm.ObjectiveLimits=currentobjlimits;
      });
      vm.ObjectiveLimits = objectivelimits;
      vm.LimitResults = searchsettings.LimitResults;
      vm.NumberLimit = searchsettings.SetsToReport.ToString();
      ObservableCollection<StaticIncludeItem> staticincludes = new ObservableCollection<StaticIncludeItem>();
      foreach (var opt in scenario.Options)
      {
        var x = opt;
        // Only options whose values contain no range can be offered as static includes. They start
        // unchecked and valid.
        if (!opt.ToOptionValues(exercise, locale, false).Any(x0 => x0.IsRange)) {
          staticincludes.Add(new StaticIncludeItem(() => { vm.IsDirty = true; }) { Label = x.Label, Checked = false, Valid= true });
        }
      }
      // Example: static options A and B, saved includes {A, C}. A becomes checked, B stays
      // unchecked, and C is appended checked but with Valid false, so it is saved again unless
      // unchecked.
      if (searchsettings.IncludedStaticOptions != null)
      {
        foreach (string include in searchsettings.IncludedStaticOptions)
        {
          if (staticincludes.Any(x => x.Label == include))
          {
            // Single expects at most one option with this label; two options sharing a label would
            // make it throw.
            staticincludes.Where(x => x.Label == include).Single().Checked = true;
          }
          else
          {
            staticincludes.Add(new StaticIncludeItem(() => { vm.IsDirty = true; }) { Label = include, Checked = true, Valid = false });
          }
        }
      }
      vm.StaticIncludes = staticincludes;
      vm.GridReplications = searchsettings.GridReplications.ToString();
      int defval;
      // The out arguments write straight into the range fields; the default value is not used.
      IntegerSettingAttribute.GetSettings<SearchEngineSettings>("GridReplications", out defval, out vm.gridrepmin, out vm.gridrepmax);

      // The setters and item callbacks above have already set IsDirty, for example Checked=true in
      // the objective initializers. Clearing it last makes a freshly opened dialog start clean.
      vm.IsDirty = false;
      return vm;
    }

    internal void FromViewModel(SearchEngineSettings settings)
    {
      // Checked objectives keep the fixed Share, Revenue, Profit, Volume order.
      settings.Objectives=Objectives.Where(o => o.Checked).Select(o => o.Objective).ToArray();
      // Limit rows hold objective descriptions, so each one is turned back into its enum value
      // here.
      settings.ObjectiveLimits= ObjectiveLimits.Select(o => new ObjectiveLimit {
        Objective = o.Objective.FromDescription<ObjectiveFunction>(),
        PerUnit=o.PerUnit,Minimum=o.Minimum,Maximum=o.Maximum}).ToArray();
      settings.LimitResults=LimitResults;
      // When LimitResults is false NumberLimit was not validated, so it is stored only if it parses.
      int setstoreport;
      if (LimitResults || int.TryParse(NumberLimit, out setstoreport))
        settings.SetsToReport= Convert.ToInt32(NumberLimit);
      settings.IncludedStaticOptions=StaticIncludes.Where(x => x.Checked).Select(x => x.Label).ToArray();
      // Convert.ToInt32 throws on non-numeric text, so this relies on the GridReplications check
      // in CanCloseWindowSave having passed.
      settings.GridReplications=Convert.ToInt32(GridReplications);
    }

    public int SelectedTabIndex { get; set; }
    public ObservableCollection<ObjectiveItem> Objectives {
      get {
        return this.objectives;
      }
      set {
        if(value != this.objectives) {
          this.objectives=value;
          this.RaisePropertyChanged("Objectives");
        }
      }
    }    
    /// <summary>
    /// These are the choices offered for a limit row's objective. Share appears here as its plain
    /// description, which is the form ObjectiveLimitItem converts.
    /// </summary>
    public IEnumerable<string> ObjectiveLabels { get {
        return new ObjectiveFunction[] {
          ObjectiveFunction.Share,
          ObjectiveFunction.Revenue,
          ObjectiveFunction.Profit,
          ObjectiveFunction.Volume }
        .Select(o => o.ToDescription());
      } }
    /// <summary>
    /// Unlike Objectives and StaticIncludes, replacing this collection marks the form dirty. The
    /// ChangeAction reset depends on that.
    /// </summary>
    public ObservableCollection<ObjectiveLimitItem> ObjectiveLimits {
      get {
        return this.objectivelimits;
      }
      set {
        if(value != this.objectivelimits) {
          this.objectivelimits=value;
          this.IsDirty=true;
          this.RaisePropertyChanged("ObjectiveLimits");
        }
      }
    }
    public bool LimitResults {
      get {
        return this.limitresults;
      }
      set {
        if (value != this.limitresults)
        {
          this.limitresults=value;
          this.IsDirty=true;
          this.RaisePropertyChanged("LimitResults");
        }
      }
    }
    public string NumberLimit {
      get {
        return this.numberlimit;
      }
      set {
        if (value != this.numberlimit)
        {
          this.numberlimit=value;
          this.IsDirty=true;
          this.RaisePropertyChanged("NumberLimit");
        }
      }
    }
    public ObservableCollection<StaticIncludeItem> StaticIncludes {
      get {
        return this.staticincludes;
      }
      set {
        if(value != this.staticincludes) {
          this.staticincludes=value;
          this.RaisePropertyChanged("StaticIncludes");
        }
      }
    }
    public string GridReplications {
      get {
        return this.gridreplications;
      }
      set {
        if (value != this.gridreplications)
        {
          this.gridreplications=value;
          this.IsDirty=true;
          this.RaisePropertyChanged("GridReplications");
        }
      }
    }
    private string errortext = string.Empty;
    public string ErrorText {
      get {
        return this.errortext;
      }
      private set {
        this.errortext=value;
        this.RaisePropertyChanged("ErrorText");
      }
    }
    /// <summary>
    /// Raised on every assignment to IsDirty, even when the value does not change, such as each row
    /// edit after the form is already dirty.
    /// </summary>
    public event EventHandler IsDirtyChanged;
    bool isdirty;
    public bool IsDirty
    {
      get { return isdirty; }
      private set
      {
        isdirty = value;
        RaisePropertyChanged("IsDirty");
        if(IsDirtyChanged!=null)
        {
          IsDirtyChanged(this,EventArgs.Empty);
        }
      }
    }

    #region Commands
    public BasicCommand CloseWindowSaveCommand { get; private set; }
    private void CloseWindowSave(object parameter) {

      UIServices.SetBusyState();
      // The window arrives as the command parameter; any other parameter leaves nothing to close.
      Window wnd = parameter as Window;
      if (wnd != null) {
        wnd.Close();
      }
    }
    /// <summary>
    /// Rules are checked in order and the first failure wins. Limit rows are grouped by
    /// description: two Revenue rows that are both per-unit are rejected, while one per-unit
    /// Revenue row plus one total Revenue row is allowed.
    /// </summary>
    private bool CanCloseWindowSave(object parameter) {
      if (this.isreadonly)
      {
        this.ErrorText="Settings are read only.  Changes cannot be saved.";
        return false;
      }
      int nchecked = this.Objectives.Count(o => o.Checked);
      if (nchecked == 0)
      {
        this.ErrorText="At least one objective must be selected.";
        return false;
      }
      if (nchecked > 1 && this.algorithm == SearchAlgorithm.Grid)
      {
        this.ErrorText="The Grid algorithm can only optimize using a single objective.";
        return false;
      }
      var perunitshare = this.ObjectiveLimits.Any(x => x.Objective.FromDescription<ObjectiveFunction>()==ObjectiveFunction.Share && x.PerUnit);
      if (perunitshare)
      {
        this.ErrorText="Objective limits on Share cannot be per-unit.";
        return false;
      }
      foreach(var group in this.ObjectiveLimits.GroupBy(x => x.Objective))
      {
        // Distinct().Count()==1 means every row in the group has the same per-unit setting. Three
        // rows with two per-unit and one not give 2, so they pass.
        if(group.Count()>1 && group.Select(x => x.PerUnit).Distinct().Count()==1)
        {
          this.ErrorText="Multiple objective limits on the same objective and per-unit type are not allowed.";
          return false;
        }
      }
      if (this.LimitResults)
      {
        // NumberLimit is checked only while LimitResults is on, using the dialog's locale.
        if (String.IsNullOrWhiteSpace(this.NumberLimit) || !this.NumberLimit.IsNumber(this.locale,false))
        {
          this.ErrorText="'Limit the number of results to the top N' must be a number.";
          return false;
        }
      }
      // Two checks give the same message. With bounds 1 and 100, "0" fails this check and "150"
      // fails the range check below.
      if (String.IsNullOrWhiteSpace(this.GridReplications) || !this.GridReplications.IsIntegerGreaterThanZero())
      {
        this.ErrorText=String.Format("The number of replications to use in the Grid algorithm must be an integer between {0} and {1}.",this.gridrepmin,this.gridrepmax);
        return false;
      }
      int gridreplications = Convert.ToInt32(this.GridReplications);
      if(gridreplications<this.gridrepmin || gridreplications>this.gridrepmax)
      {
        this.ErrorText=String.Format("The number of replications to use in the Grid algorithm must be an integer between {0} and {1}.",this.gridrepmin,this.gridrepmax);
        return false; ;
      }

      this.ErrorText=String.Empty;
      return true;
    }

    public BasicCommand CloseWindowCancelCommand { get; private set; }
    /// <summary>
    /// Clearing IsDirty raises IsDirtyChanged before the window closes.
    /// </summary>
    private void CloseWindowCancel(object parameter) {

      this.IsDirty=false;
      Window wnd = parameter as Window;
      if (wnd != null) {
        wnd.Close();
      }
    }
    #endregion

    /// <summary>
    /// Keys are the breadcrumbs joined by dots plus the type name. For breadcrumbs Main and
    /// Scenario the key is "Main.Scenario.SearchSettingsViewModel.SelectedTabIndex". Nothing is
    /// read or written when there are no breadcrumbs.
    /// </summary>
    void IPersistUIStateInfo.LoadStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs) {
      if (breadcrumbs != null && breadcrumbs.Count() > 0) {
        string myprefix = string.Join(".", breadcrumbs) + "." + typeof(SearchSettingsViewModel).Name;
        if (stateinfostore.ContainsKey(myprefix + ".SelectedTabIndex")) {
          this.SelectedTabIndex = Convert.ToInt32(stateinfostore[myprefix + ".SelectedTabIndex"]);
        }
      }
    }

    void IPersistUIStateInfo.SaveStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs) {
      if (breadcrumbs != null && breadcrumbs.Count() > 0) {
        string myprefix = string.Join(".", breadcrumbs) + "." + typeof(SearchSettingsViewModel).Name;
        stateinfostore[myprefix + ".SelectedTabIndex"] = this.SelectedTabIndex.ToString();
      }
    }

    /// <summary>
    /// The callback runs only when Checked actually changes.
    /// </summary>
    public class ObjectiveItem {
      private Action checkaction;
      public ObjectiveFunction Objective { get; set; }
      public string Label { get; set; }
      private bool ischecked;
      public bool Checked {
        get {
          return this.ischecked;
        }
        set {
          if(value != this.ischecked) {
            this.ischecked=value;
            this.checkaction?.Invoke();
          }
        }
      }
      public ObjectiveItem(Action action) {
        this.checkaction=action;
      }
    }

    /// <summary>
    /// The objective is stored as an enum and shown as its description. Every edit calls the shared
    /// static ChangeAction.
    /// </summary>
    public class ObjectiveLimitItem {

      private ObjectiveFunction objective = ObjectiveFunction.Share;

      public static Action ChangeAction { get;set; }

      public string Objective
      {
        get {
          return this.objective.ToDescription();
        }
        set {
          var newo = value.FromDescription<ObjectiveFunction>();
          if (newo != this.objective)
          {
            this.objective=newo;
            // Share limits cannot be per-unit, so the flag is cleared through the field. One
            // ChangeAction call then covers both changes.
            if (this.objective==ObjectiveFunction.Share)
            {
              this.isperunit=false;
            }
            ChangeAction?.Invoke();
          }
        }
      }
      private bool isperunit;
      public bool PerUnit {
        get {
          return this.isperunit;
        }
        set {
          if(value != this.isperunit) {
            this.isperunit=value;
            ChangeAction?.Invoke();
          }
        }
      }
      
      private string minimum;
      public string Minimum {
        get {
          return this.minimum;
        }
        set {
          if(value != this.minimum) {
            this.minimum=value;
            ChangeAction?.Invoke();
          }
        }
      }
      private string maximum;
      public string Maximum {
        get {
          return this.maximum;
        }
        set {
          if(value != this.maximum) {
            this.maximum=value;
            ChangeAction?.Invoke();
          }
        }
      }
    }

    /// <summary>
    /// Unlike ObjectiveItem, Checked calls the callback on every assignment, even an unchanged one.
    /// Valid is false for saved labels that match none of the scenario's static options.
    /// </summary>
    public class StaticIncludeItem {
      private Action checkaction;
      public string Label { get;set; }
      private bool ischecked;
      public bool Checked {
        get {
          return this.ischecked;
        }
        set {
          this.ischecked=value;
          this.checkaction?.Invoke();
        }
      }
      public bool Valid { get;set; }
      public StaticIncludeItem(Action action) {
        this.checkaction=action;
      }
    }
  }
}
