/*
 * Gives a scenario view model its settings dialogs and the state behind its result panels. Each
 * dialog command checks that its parameter carries a window and the project view model. It then
 * builds a child view model from the scenario's Settings and, for some dialogs, from exercise-wide
 * AdditionalSettings, and shows it over that window. Values are written back only when the child
 * reports IsDirty, and that flag is then ORed into the scenario's own. The segment and weight
 * option lists are built from the demographic provider's variables, and each option's
 * IsDirtyChanged event is hooked so that ticking a box marks the scenario dirty.
 */
using Synetors.Documents.Excel;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	#region ScenarioViewModel class

	internal partial class ScenarioViewModel : ViewModelBase
	{
		#region Properties

		/// <summary>
		/// Opens the reporting metrics dialog. Editing is disabled only when a permissions manager
		/// exists and reports ReadOnly for metrics, so with no manager the dialog stays editable.
		/// </summary>
		private void MetricsSettings( object parameter )
		{
			UIServices.SetBusyState();
			// This check runs before the try block, so a wrong parameter escapes as an
			// ArgumentException instead of being shown in the error message box.
			if( parameter == null || ( !( parameter is WindowAndProjectObject ) ) )
			{
				throw new ArgumentException();
			}

			WindowAndProjectObject p = parameter as WindowAndProjectObject;
			try
			{
				bool DisableEditing = false;
				if( PermissionsManager != null )
				{
					DisableEditing = PermissionsManager[ SimulatorPermission.Metrics ] == PermissionLevel.ReadOnly;
				}

				// The share flag lives in the exercise-wide AdditionalSettings, so it is common to
				// all scenarios. A missing key reads as true.
				var viewmodel = ReportingMetricsViewModel.Create( Settings.ReportObjectives, Settings.SimulationMethod,
					Exercise.AdditionalSettings.GetValueAsType( "ShareReportingObjectives", true ), DisableEditing );

				WindowViewLoadService.ShowWindow( viewmodel, true, p.Window );

				if( viewmodel.IsDirty )
				{
					Settings.ReportObjectives = viewmodel.ToModel();
					// Stored as "True" or "False" with the invariant culture, so it reads back the
					// same under any UI culture.
					Exercise.AdditionalSettings[ "ShareReportingObjectives" ] = viewmodel.ShareSettings.ToString( System.Globalization.CultureInfo.InvariantCulture );
					if( viewmodel.ShareSettings )
					{
						// When sharing is on, each scenario in the project gets its own Copy of
						// the objectives, so a later edit to one scenario's list doesn't change
						// another's. Each one is also marked dirty so it gets saved.
						foreach( ScenarioViewModel svm in p.ProjectVM.Scenarios )
						{
							svm.Settings.ReportObjectives = Settings.ReportObjectives.Copy();
							svm.IsDirty = true;
						}
					}
				}
				// The OR keeps the scenario dirty if it already was, so closing the dialog without
				// changes never clears the flag.
				IsDirty |= viewmodel.IsDirty;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk );
			}
		}

		public BasicCommand NettedSharesCommand { get; private set; }
		private void NettedShares( object parameter )
		{
			UIServices.SetBusyState();

			if( parameter == null || ( !( parameter is WindowAndProjectObject ) ) )
			{
				throw new ArgumentException();
			}

			WindowAndProjectObject p = parameter as WindowAndProjectObject;
			try
			{
				bool DisableEditing = false;
				if( PermissionsManager != null )
				{
					DisableEditing = PermissionsManager[ SimulatorPermission.NettedShares ] == PermissionLevel.ReadOnly;
				}

				// The scenario is built only to supply the option labels shown in the dialog and
				// the current netted-share variables.
				var scenario = ToScenario( AttributeInfo, false );

				var viewmodel = NettedSharesViewModel.Create( scenario.Options.Select( o => o.Label ),
					scenario.Settings.NettedShareVariables, DisableEditing );

				WindowViewLoadService.ShowWindow( viewmodel, true, p.Window );

				if( viewmodel.IsDirty )
				{
					// The dialog's variables replace the settings' set as a whole rather than
					// being merged into it.
					Settings.NettedShareVariables = viewmodel.NettedShareVariables;
				}
				IsDirty |= viewmodel.IsDirty;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk );
			}
		}

		public ObservableCollection<SegmentsViewModel> SegmentOptions { get; set; }

		public ObservableCollection<CheckBoxOption> WeightOptions { get; set; }

		/// <summary>
		/// Writes straight through to the external effects settings. The change event and the dirty
		/// flag fire only when the value differs, so setting the same value again does nothing.
		/// </summary>
		public bool ApplyProductAvailability
		{
			get { return Settings.ExternalEffectsSettings.UseMultistore; }
			set
			{
				var raiseproperty = true;
				if( value != Settings.ExternalEffectsSettings.UseMultistore )
				{
					Settings.ExternalEffectsSettings.UseMultistore = value;
					RaisePropertyChanged( "ApplyProductAvailability" );
					IsDirty |= raiseproperty;
				}
			}
		}

		public BasicCommand MultistoreSettingsCommand { get; private set; }
		private void MultistoreSettings( object parameter )
		{
			UIServices.SetBusyState();
			if( parameter == null || ( !( parameter is WindowAndProjectObject ) ) )
			{
				throw new ArgumentException();
			}

			WindowAndProjectObject p = parameter as WindowAndProjectObject;
			try
			{
				// The dialog is refused with a warning rather than opened with no products to
				// configure.
				if( Options.Count() == 0 )
				{
					MessageBox.Show( "The Product Availability settings require at least one product to be defined.",
						SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}
				// A product counts as labelled only if its LABEL@INTERNAL entry is a non-empty
				// string. A missing key, a null value or a non-string value all fail the check.
				if( !Options.All( o => { return ( o.ContainsKey( "LABEL@INTERNAL" ) && !string.IsNullOrEmpty( o[ "LABEL@INTERNAL" ] as string ) ); } ) )
				{
					MessageBox.Show( "The Product Availability settings require all products to have labels.",
						SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}

				// The dialog receives this whole view model rather than a copy of the settings.
				// Its ToModel result replaces the multistore settings only when it reports
				// changes.
				var viewmodel = MultistoreSettingsViewModel.Create( this );

				WindowViewLoadService.ShowWindow( viewmodel, true, p.Window );

				if( viewmodel.IsDirty )
				{
					Settings.ExternalEffectsSettings.MultiStoreSettings = viewmodel.ToModel();
				}
				IsDirty |= viewmodel.IsDirty;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk );
			}
		}

		/// <summary>
		/// Same write-through rule as ApplyProductAvailability: no event and no dirty flag unless
		/// the value changes.
		/// </summary>
		public bool ApplyProductAwareness
		{
			get { return Settings.ExternalEffectsSettings.UseProductAwareness; }
			set
			{
				var raiseproperty = true;
				if( value != Settings.ExternalEffectsSettings.UseProductAwareness )
				{
					Settings.ExternalEffectsSettings.UseProductAwareness = value;
					RaisePropertyChanged( "ApplyProductAwareness" );
					IsDirty |= raiseproperty;
				}
			}
		}

		public BasicCommand ProductAwarenessSettingsCommand { get; private set; }
		private void ProductAwarenessSettings( object parameter )
		{
			UIServices.SetBusyState();
			if( parameter == null || ( !( parameter is WindowAndProjectObject ) ) )
			{
				throw new ArgumentException();
			}

			WindowAndProjectObject p = parameter as WindowAndProjectObject;
			try
			{
				if( Options.Count() == 0 )
				{
					MessageBox.Show( "The Product Awareness settings require at least one product defined.",
						SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}
				if( !Options.All( o => { return ( o.ContainsKey( "LABEL@INTERNAL" ) && !string.IsNullOrEmpty( o[ "LABEL@INTERNAL" ] as string ) ); } ) )
				{
					MessageBox.Show( "The Product Awareness settings require all products to have labels.",
						SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}

				var viewmodel = ProductAwarenessSettingsViewModel.Create( Exercise, this );

				WindowViewLoadService.ShowWindow( viewmodel, true, p.Window );

				if( viewmodel.IsDirty )
				{
					// Here the child writes its own values into the external effects settings,
					// instead of this method assigning a returned model.
					viewmodel.FromViewModel( Settings.ExternalEffectsSettings );
				}
				IsDirty |= viewmodel.IsDirty;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk );
			}
		}

		/// <summary>
		/// Same write-through rule: nothing is raised and nothing is marked dirty when the value is
		/// unchanged.
		/// </summary>
		public bool ApplyShareAdjustment
		{
			get { return Settings.ExternalEffectsSettings.UseShareAdjustment; }
			set
			{
				var raiseproperty = true;
				if( value != Settings.ExternalEffectsSettings.UseShareAdjustment )
				{
					Settings.ExternalEffectsSettings.UseShareAdjustment = value;
					RaisePropertyChanged( "ApplyShareAdjustment" );
					IsDirty |= raiseproperty;
				}
			}
		}

		public BasicCommand ShareAdjustmentSettingsCommand { get; private set; }
		private void ShareAdjustmentSettings( object parameter )
		{
			UIServices.SetBusyState();
			if( parameter == null || ( !( parameter is WindowAndProjectObject ) ) )
			{
				throw new ArgumentException();
			}

			WindowAndProjectObject p = parameter as WindowAndProjectObject;
			try
			{
				if( Options.Count() == 0 )
				{
					MessageBox.Show( "The Share Adjustment settings require at least one product defined.",
						SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}
				if( !Options.All( o => { return ( o.ContainsKey( "LABEL@INTERNAL" ) && !string.IsNullOrEmpty( o[ "LABEL@INTERNAL" ] as string ) ); } ) )
				{
					MessageBox.Show( "The Share Adjustment settings require all products to have labels.",
						SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}
				// The weighting provider stays null, which means unweighted, when there are no
				// weight options or when "None" is the selected option.
				IRespondentWeightingProvider weightingprovider = null;
				if( ( WeightOptions != null ) && ( WeightOptions.Count > 0 ) )
				{
					// Single throws when no option is checked or when more than one is, and the
					// catch below turns that into an error message box. UpdateSegmentAndWeightInfo
					// ensures at least one option is checked.
					var weightciteria = WeightOptions.Single( v => v.IsChecked );
					if( weightciteria.Name != "None" )
					{
						weightingprovider = new RespondentWeightingProvider( DemographicProvider, WeightOptions.Single( v => v.IsChecked ).Name );
					}
				}

				// The scenario is rebuilt from the exercise's attribute info and passed together
				// with the project's selected utility run, so the dialog works on current data.
				var viewmodel = ShareAdjustmentSettingsViewModel.Create( ToScenario( Exercise.AttributeInfo, false ), Exercise,
					weightingprovider, p.ProjectVM.SelectedUtilityRun );

				WindowViewLoadService.ShowWindow( viewmodel, true, p.Window );

				if( viewmodel.IsDirty )
				{
					viewmodel.FromViewModel( Settings.ExternalEffectsSettings );
				}
				IsDirty |= viewmodel.IsDirty;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk );
			}
		}

		public BasicCommand ExponentSettingsCommand { get; private set; }
		private void ExponentSettings( object parameter )
		{
			UIServices.SetBusyState();
			if( parameter == null || ( !( parameter is WindowAndProjectObject ) ) )
			{
				throw new ArgumentException();
			}

			WindowAndProjectObject p = parameter as WindowAndProjectObject;
			try
			{
				bool DisableEditing = false;
				if( PermissionsManager != null )
				{
					DisableEditing = PermissionsManager[ SimulatorPermission.Exponent ] == PermissionLevel.ReadOnly;
				}

				// The share flag defaults to true when the exercise has no stored value for it.
				var viewmodel = ExponentViewModel.Create( Exercise.AdditionalSettings.GetValueAsType( "ShareExponent", true ),
					Settings.Exponent, DisableEditing );

				WindowViewLoadService.ShowWindow( viewmodel, true, p.Window );

				if( viewmodel.IsDirty )
				{
					// The exponent is converted with the application's current culture, whereas
					// the share flag on the next line uses the invariant culture.
					Settings.Exponent = Convert.ToDouble( viewmodel.Exponent, SimulatorApp.AppSettings.CurrentCulture );
					Exercise.AdditionalSettings[ "ShareExponent" ] = viewmodel.ShareExponent.ToString( System.Globalization.CultureInfo.InvariantCulture );
					if( viewmodel.ShareExponent )
					{
						// When sharing is on, every scenario in the project receives the same
						// exponent. Being a double, the value needs no copy.
						foreach( ScenarioViewModel svm in p.ProjectVM.Scenarios )
						{
							svm.Settings.Exponent = Settings.Exponent;
						}
					}
					// Set only when the dialog reports changes, so a clean close leaves IsDirty as
					// it was.
					IsDirty = true;
				}
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk );
			}
		}

		public bool SaveIndividualResults
		{
			get { return Settings.SaveIndividualResults; }
			set
			{
				var raiseproperty = true;
				if( value != Settings.SaveIndividualResults )
				{
					Settings.SaveIndividualResults = value;
					RaisePropertyChanged( "SaveIndividualResults" );
					IsDirty |= raiseproperty;
				}
			}
		}

		public ProgressViewModel ProgressVM { get; set; }

		/// <summary>
		/// The scenario owns its result. The previous result is disposed before the new one is
		/// stored, so a holder of the old reference must not keep using it after a replacement.
		/// </summary>
		public SimulationResult SimulationResult
		{
			get { return simulationresult; }
			set
			{
				if( simulationresult != null )
				{
					simulationresult.Dispose();
					simulationresult = null;
				}
				simulationresult = value;
				RaisePropertyChanged( "SimulationResult" );
			}
		}

		public BasicCommand SimulateScenarioCommand { get; private set; }

		public bool GraphPanelVisible
		{
			get { return graphpanelvisible; }
			set
			{
				graphpanelvisible = value;
				RaisePropertyChanged( "GraphPanelVisible" );
			}
		}

		public bool ShowGraphPanel
		{
			get { return showgraphpanel; }
			set
			{
				showgraphpanel = value;
				RaisePropertyChanged( "ShowGraphPanel" );
			}
		}

		public Workbook ResultsWorkbook
		{
			get { return resultsworkbook; }
			set
			{
				resultsworkbook = value;
				RaisePropertyChanged( "ResultsWorkbook" );
			}
		}

		public ResultGraphsViewModel ResultGraphs
		{
			get { return resultgraphs; }
			set
			{
				// Raising the change once with null makes bindings drop the old graphs and rebind,
				// even when the same instance is assigned again.
				resultgraphs = null;
				RaisePropertyChanged( "ResultGraphs" );
				resultgraphs = value;
				RaisePropertyChanged( "ResultGraphs" );
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Rebuilds the segment and weight lists from scratch and drops any selections. Decimal
		/// (continuous) variables become weights and Str (categorical) ones segments, one child per
		/// category; other types are skipped. With no demographics both lists stay empty, not even
		/// "None".
		/// </summary>
		public void LoadSegmentAndWeightInfo()
		{
			// populate the weighting options and segmentation options
			SegmentOptions = new ObservableCollection<SegmentsViewModel>();
			WeightOptions = new ObservableCollection<CheckBoxOption>();

			// An empty variable list is treated like a missing provider: both lists stay empty.
			if( ( DemographicProvider != null ) && ( DemographicProvider.DemographicVariables != null ) && ( DemographicProvider.DemographicVariables.Count() > 0 ) )
			{
				// the weighting options are "None" and the decimal variables
				WeightOptions.Add( new CheckBoxOption( "None", true, -1, true ) );

				foreach( var v in DemographicProvider.DemographicVariables )
				{
					if( v.VariableType == VariableDataType.Decimal )
					{
						WeightOptions.Add( new CheckBoxOption( v.Label, false, -1, true ) );
					}
					else if( v.VariableType == VariableDataType.Str )
					{
						// this option is a Segmentation option
						var segmentvm = new SegmentsViewModel( null )
						{
							Name = v.Label,
							IsChecked = false,
						};
						// Each category becomes a child whose parent is the variable's entry. The
						// variable's own entry and its children all start unchecked.
						foreach( var vv in v.Categories.Select( cat => new SegmentsViewModel( segmentvm ) { Name = cat.Label, IsChecked = false } ) )
						{
							// Each handler ORs the sender's dirty state into the scenario, so
							// unticking a box never makes the scenario clean again.
							vv.IsDirtyChanged += ( sender, e ) => IsDirty |= ( (SegmentsViewModel)sender ).IsDirty;
							segmentvm.SubCategories.Add( vv );
						}
						segmentvm.IsDirtyChanged += ( sender, e ) => IsDirty |= ( (SegmentsViewModel)sender ).IsDirty;
						SegmentOptions.Add( segmentvm );
					}
				}
				// Hooked after the loop so that "None" is included along with the decimal
				// variables.
				foreach( var weight in WeightOptions )
				{
					weight.IsDirtyChanged += ( sender, e ) => IsDirty |= ( (CheckBoxOption)sender ).IsDirty;
				}
			}
			RaisePropertyChanged( "SegmentOptions" );
			RaisePropertyChanged( "WeightOptions" );
		}

		/// <summary>
		/// Rebuilds both lists for the provider's current variables while keeping ticks by label. A
		/// variable or category whose label matches an old entry keeps its checked state, new ones
		/// start unchecked, and entries whose labels are gone are dropped. Unlike
		/// LoadSegmentAndWeightInfo, the weight list always starts with "None", even when there are
		/// no demographics.
		/// </summary>
		public void UpdateSegmentAndWeightInfo()
		{
			var segmentoptions = new ObservableCollection<SegmentsViewModel>();
			var weightoptions = new ObservableCollection<CheckBoxOption> { new CheckBoxOption( "None", false, -1, true ) };

			if( ( DemographicProvider != null ) && ( DemographicProvider.DemographicVariables != null ) && ( DemographicProvider.DemographicVariables.Count() > 0 ) )
			{
				foreach( var segvar in DemographicProvider.DemographicVariables.Where( v => v.VariableType == VariableDataType.Str ) )
				{
					// Matching is by label. If two old entries shared a label, SingleOrDefault
					// would throw.
					var oldsegmentvm = SegmentOptions.SingleOrDefault( v => v.Name == segvar.Label );
					SegmentsViewModel newsegmentvm = null;
					if( oldsegmentvm != null )
					{
						newsegmentvm = new SegmentsViewModel( null ) { IsChecked = oldsegmentvm.IsChecked, Name = oldsegmentvm.Name };
						foreach( var cat in segvar.Categories.ToList() )
						{
							var oldcatvm = oldsegmentvm.SubCategories.SingleOrDefault( v => v.Name == cat.Label );
							var newcatvm = new SegmentsViewModel( newsegmentvm ) { IsChecked = false, Name = cat.Label };
							if( oldcatvm != null )
							{
								newcatvm.IsChecked = oldcatvm.IsChecked;
							}
							newsegmentvm.SubCategories.Add( newcatvm );
						}
					}
					else
					{
						newsegmentvm = new SegmentsViewModel( null ) { Name = segvar.Label, IsChecked = false };
						foreach( var vv in segvar.Categories.Select( v => new SegmentsViewModel( newsegmentvm ) { Name = v.Label, IsChecked = false } ) )
						{
							newsegmentvm.SubCategories.Add( vv );
						}
					}

					// Sets the parent's tri-state from its children: none checked gives false, all
					// checked gives true, and a mix gives null. For example, categories ticked
					// true, false, false give null. A variable with no categories comes out false,
					// because All on an empty list is true and the first test wins.
					if( newsegmentvm.SubCategories.All( v => v.IsChecked == false ) )
					{
						newsegmentvm.IsChecked = false;
					}
					else if( newsegmentvm.SubCategories.All( v => v.IsChecked == true ) )
					{
						newsegmentvm.IsChecked = true;
					}
					else
					{
						newsegmentvm.IsChecked = null;
					}

					segmentoptions.Add( newsegmentvm );
				}
				// Each weight variable keeps its old tick by label. The old state of "None" is not
				// carried over, since it is always recreated unchecked.
				foreach( var label in DemographicProvider.DemographicVariables.Where( v => v.VariableType == VariableDataType.Decimal ).Select( v => v.Label ) )
				{
					var oldweightvm = WeightOptions.SingleOrDefault( v => v.Name == label );
					var ischecked = ( oldweightvm != null ) ? oldweightvm.IsChecked : false;
					weightoptions.Add( new CheckBoxOption( label, ischecked, -1, true ) );
				}
			}

			// make sure there is still a selected weighting option
			if( !weightoptions.Any( v => v.IsChecked ) )
			{
				weightoptions[ 0 ].IsChecked = true;
			}

			// The new collections replace the old ones, so handlers on the old options are left on
			// discarded objects. The loops below hook the new options instead.
			SegmentOptions = segmentoptions;
			RaisePropertyChanged( "SegmentOptions" );
			WeightOptions = weightoptions;
			RaisePropertyChanged( "WeightOptions" );

			// handle dirty changed events
			foreach( var segment in SegmentOptions )
			{
				if( segment.SubCategories != null )
				{
					foreach( var subsegments in segment.SubCategories )
					{
						subsegments.IsDirtyChanged += ( sender, e ) => IsDirty |= ( (SegmentsViewModel)sender ).IsDirty;
					}
				}
				segment.IsDirtyChanged += ( sender, e ) => IsDirty |= ( (SegmentsViewModel)sender ).IsDirty;
			}
			foreach( var weight in WeightOptions )
			{
				weight.IsDirtyChanged += ( sender, e ) => IsDirty |= ( (CheckBoxOption)sender ).IsDirty;
			}
		}

		/// <summary>
		/// Renames each option key from the table's old label to its new one, then swaps Options
		/// out and back in so bindings refresh.
		/// </summary>
		internal void FixupAttributeLabels( Dictionary<string, string> attlabelfixuptable )
		{
			foreach( var oldlabel in attlabelfixuptable.Keys )
			{
				Options.ChangeKey( oldlabel, attlabelfixuptable[ oldlabel ] );
			}
			// swap out collections to trigger bindings to refresh -- if there's only one empty record in the collection then first add a
			//  dummy product to the new collection so the base validation logic doesn't invalidate the source data
			var addingdummy = ( Options.Count() == 0 );
			if( addingdummy )
			{
				// The dummy is cloned from the item template and removed again from index 0 after
				// the swap, so the collection ends as empty as it started.
				Options.Add( Options.ItemTemplate.Clone() );
			}
			var newoptions = Options;
			Options = null;
			Options = newoptions;
			if( addingdummy )
			{
				Options.RemoveAt( 0 );
			}
			RaisePropertyChanged( "Options" );
			// Set unconditionally, even when the table holds no renames.
			IsDirty = true;
		}

		#endregion
	}

	#endregion

}
