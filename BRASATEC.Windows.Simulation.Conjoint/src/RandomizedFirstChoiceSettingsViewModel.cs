using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	/// <summary>
	/// view model for rfc settings
	/// </summary>
	internal class RandomizedFirstChoiceSettingsViewModel : ViewModelBase
	{
		#region private variables

		//summary of attributes and query types
		private IAttributeInfo AttributeInfo;

		//specifies whether the view is readonly
		private bool isreadonly;

		//checkboxes for attributes to use with correlated error
		private ObservableCollection<CheckBoxOption> attributesusecorrelatederror;

		//whether to incorporate product error
		private bool applyproductvariability;

		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		private RandomizedFirstChoiceSettingsViewModel()
		{
			// Save can run only while CanCloseWindowSave passes. That check also fills ErrorText,
			// so the message refreshes whenever the command re-queries its state.
			CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
			CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
		}

		/// <summary>
		/// create an instance of the settings view model
		/// </summary>
		public static RandomizedFirstChoiceSettingsViewModel Create(IAttributeInfo attinfo, RandomizedFirstChoiceSettings settings,
			bool sharesettings, bool showcorrelatederrorwarning, bool isreadonly)
		{
			var vm = new RandomizedFirstChoiceSettingsViewModel();

			//set attribute info
			vm.AttributeInfo = attinfo;

			//set settings into view model
			vm.AutoDetermineIterations = settings.AutoComputeIterations;
			vm.ItersPerRespondent = settings.IterationsPerRespondent.ToString();
			vm.AutoDetermineAttributeVarMultiplier = settings.AutoCalibrateAttributeError;
			vm.AttributeVarMultiplier = settings.AttributeErrorMultiplier.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture);
			var noncsv = new ObservableCollection<CheckBoxOption>();
			for (int j = 0; j < vm.AttributeInfo.AttributeCount; j++)
			{
				var opt = new CheckBoxOption(vm.AttributeInfo.GetAttributeLabel(j),
					settings.AttributesUsingCorrelatedError == null || settings.AttributesUsingCorrelatedError.Contains(j));
				// Checkbox toggles do not go through this view model's setters, so the handler
				// marks the model dirty itself.
				opt.IsDirtyChanged += (sender, args) => { vm.IsDirty = true; }; //update dirty flag if option changes
				noncsv.Add(opt);
			}
			vm.AttributesUseCorrelatedError = noncsv;
			vm.ApplyProductVariability = settings.ApplyProductError;
			vm.ProductVarMultiplier = settings.ProductErrorMultiplier.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture);

			vm.ShareRFCSettings = sharesettings;
			vm.ShowCorrelatedErrorWarning = showcorrelatederrorwarning;

			// Set through the field, not a property, so it neither marks the model dirty nor
			// raises a change notification.
			vm.isreadonly = isreadonly;

			//set no change
			vm.IsDirty = false;

			//return the view model
			return vm;
		}

		/// <summary>
		/// returns whether changes have been made to view model
		/// </summary>
		public bool IsDirty { get; private set; }

		/// <summary>
		/// specifies whether RFC settings should be shared
		/// </summary>
		public bool ShareRFCSettings
		{
			get { return sharerfcsettings; }
			set
			{
				sharerfcsettings = value;
				IsDirty = true;
				RaisePropertyChanged("ShareRFCSettings");
			}
		}
		/// <summary>
		/// The sharing and warning flags both default to true, but Create always overwrites them.
		/// </summary>
		private bool sharerfcsettings = true;

		/// <summary>
		/// specifies whether to show correlated error warning
		/// </summary>
		public bool ShowCorrelatedErrorWarning
		{
			get { return showcorrelatederrorwarning; }
			set
			{
				showcorrelatederrorwarning = value;
				IsDirty = true;
				RaisePropertyChanged("ShowCorrelatedErrorWarning");
			}
		}
		private bool showcorrelatederrorwarning = true;

		/// <summary>
		/// specifies whether to auto-determine number of iterations
		/// </summary>
		public bool AutoDetermineIterations
		{
			get { return autodetermineiterations; }
			set
			{
				autodetermineiterations = value;
				IsDirty = true;
				RaisePropertyChanged("AutoDetermineIterations");
			}
		}
		private bool autodetermineiterations = true;

		/// <summary>
		/// iterations per respondent
		/// </summary>
		public string ItersPerRespondent
		{
			get { return itersperrespondent; }
			set
			{
				itersperrespondent = value;
				IsDirty = true;
				RaisePropertyChanged("ItersPerRespondent");
			}
		}
		private string itersperrespondent = string.Empty;

		/// <summary>
		/// specifies whether to auto-determine variability multiplier for attribute error
		/// </summary>
		public bool AutoDetermineAttributeVarMultiplier
		{
			get { return autodetermineattributevarmultiplier; }
			set
			{
				autodetermineattributevarmultiplier = value;
				IsDirty = true;
				RaisePropertyChanged("AutoDetermineAttributeVarMultiplier");
			}
		}
		private bool autodetermineattributevarmultiplier = true;

		/// <summary>
		/// attribute variability multiplier
		/// </summary>
		public string AttributeVarMultiplier
		{
			get { return attributevarmultiplier; }
			set
			{
				attributevarmultiplier = value;
				IsDirty = true;
				RaisePropertyChanged("AttributeVarMultiplier");
			}
		}
		private string attributevarmultiplier = string.Empty;

		/// <summary>
		/// attributes to use with correlated error
		/// </summary>
		public ObservableCollection<CheckBoxOption> AttributesUseCorrelatedError
		{
			get { return attributesusecorrelatederror; }
			set
			{
				attributesusecorrelatederror = value;
				IsDirty = true;
				RaisePropertyChanged("AttributesUseCorrelatedError");
			}
		}

		/// <summary>
		/// specifies whether to apply product error
		/// </summary>
		public bool ApplyProductVariability
		{
			get { return applyproductvariability; }
			set
			{
				applyproductvariability = value;
				IsDirty = true;
				RaisePropertyChanged("ApplyProductVariability");
			}
		}

		/// <summary>
		/// product variability multiplier
		/// </summary>
		public string ProductVarMultiplier
		{
			get { return productvarmultiplier; }
			set
			{
				productvarmultiplier = value;
				IsDirty = true;
				RaisePropertyChanged("ProductVarMultiplier");
			}
		}
		private string productvarmultiplier = string.Empty;

		/// <summary>
		/// error text to show for invalid settings
		/// </summary>
		public string ErrorText
		{
			get { return errortext; }
			set
			{
				errortext = value;
				RaisePropertyChanged("ErrorText");
			}
		}
		private string errortext = string.Empty;

		#region save command

		/// <summary>
		/// Save command - validates view model and closes the window
		/// </summary>
		public BasicCommand CloseWindowSaveCommand { get; private set; }

		/// <summary>
		/// check for valid settings
		/// </summary>
		private bool CanCloseWindowSave(object parameter)
		{
			//check for read only settings
			if (isreadonly)
			{
				ErrorText = "Settings are read only.  Changes cannot be saved.";
				return false;
			}

			//check for a valid iterations per respondent value
			int itersperresp;
			if (ItersPerRespondent.IsInteger())
			{
				itersperresp = Convert.ToInt32(ItersPerRespondent);
				// Bounds are inclusive, so 1 and 100,000 both pass. An empty field skips this
				// check and is accepted.
				if (itersperresp < 1 || itersperresp > 100000)
				{
					ErrorText = "'Iterations per respondent' must be between 1 and 100,000.";
					return false;
				}
			}
			else if (!string.IsNullOrEmpty(ItersPerRespondent))
			{
				ErrorText = "'Iterations per respondent' must be an integer value.";
				return false;
			}

			//check for a valid variability multiplier value for attribute error
			double varmult;
			if (AttributeVarMultiplier.IsNumber(SimulatorApp.AppSettings.CurrentCulture))
			{
				varmult = Convert.ToDouble(AttributeVarMultiplier, SimulatorApp.AppSettings.CurrentCulture);
				// Bounds are inclusive, so 0 and 100 are accepted. A blank field is also accepted,
				// and FromViewModel stores it as 0.
				if (varmult < 0 || varmult > 100)
				{
					ErrorText = "'Variability multiplier value' for attribute variability must be between 0 and 100.";
					return false;
				}
			}
			else if (!string.IsNullOrEmpty(AttributeVarMultiplier))
			{
				ErrorText = "'Variability multiplier value' for attribute variability must be a decimal value.";
				return false;
			}

			//check for a valid variability multiplier value for product error
			if (ProductVarMultiplier.IsNumber(SimulatorApp.AppSettings.CurrentCulture))
			{
				varmult = Convert.ToDouble(ProductVarMultiplier, SimulatorApp.AppSettings.CurrentCulture);
				if (varmult < 0 || varmult > 100)
				{
					ErrorText = "'Variability multiplier value' for product variability must be between 0 and 100.";
					return false;
				}
			}
			else if (!string.IsNullOrEmpty(ProductVarMultiplier))
			{
				ErrorText = "'Variability multiplier value' for product variability must be a decimal value.";
				return false;
			}

			//clear the error text
			ErrorText = string.Empty;

			//return true if everything is OK
			return true;
		}

		/// <summary>
		/// Save command for the settings.  Closes the window.
		/// </summary>
		private void CloseWindowSave(object parameter)
		{
			// The window is passed as the command parameter. A non-Window parameter leaves the
			// dialog open.
			UIServices.SetBusyState();
			var window = parameter as Window;
			window?.Close();
		}
		#endregion

		#region cancel command

		/// <summary>
		/// Cancel command - closes the dialog, does not poll changes
		/// </summary>
		public BasicCommand CloseWindowCancelCommand { get; private set; }

		/// <summary>
		/// Cancel command, closes the dialog and does not save settings
		/// </summary>
		private void CloseWindowCancel(object parameter)
		{
			//indicate no changes
			IsDirty = false;

			//close the window
			var window = parameter as Window;
			window?.Close();
		}
		#endregion

		#region convert to settings class

		/// <summary>
		/// copies the data from the view model to the RFCSettings class
		/// </summary>
		public void FromViewModel(RandomizedFirstChoiceSettings settings)
		{
			settings.AutoComputeIterations = AutoDetermineIterations;
			// Converted without a culture. An empty or whitespace value keeps the stored count
			// instead of resetting it.
			settings.IterationsPerRespondent = !string.IsNullOrWhiteSpace(ItersPerRespondent) ?
				Convert.ToInt32(ItersPerRespondent) : settings.IterationsPerRespondent;
			settings.AutoCalibrateAttributeError = AutoDetermineAttributeVarMultiplier;
			settings.AttributeErrorMultiplier = !string.IsNullOrWhiteSpace(AttributeVarMultiplier) ?
				Convert.ToDouble(AttributeVarMultiplier, SimulatorApp.AppSettings.CurrentCulture) : 0;
			// The result holds the positions of the checked boxes, which match the attribute
			// indices because Create adds one box per attribute in index order. Sorting puts them
			// in ascending order, for example checked boxes 3 and 0 become [0, 3]. With none
			// checked the array is empty, not null, so reopening the dialog starts with all boxes
			// unchecked.
			settings.AttributesUsingCorrelatedError =
				AttributesUseCorrelatedError.IndicesOf(v => v.IsChecked).OrderBy(x => x).ToArray();
			settings.ApplyProductError = ApplyProductVariability;
			settings.ProductErrorMultiplier = !string.IsNullOrWhiteSpace(ProductVarMultiplier) ?
				Convert.ToDouble(ProductVarMultiplier, SimulatorApp.AppSettings.CurrentCulture) : 0;
		}
		#endregion
	}
}
