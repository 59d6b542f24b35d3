/*
 * A dialog view model that collects the settings for adding a new cost table or incremental price
 * table. Create builds it from the attribute info and the existing pricing tables. The command
 * string chooses the table type and per-level mode. Non-price attributes become check box options,
 * and price attributes become combo box options. Existing labels seed a label manager that
 * produces a unique default label. CanCloseWindowSave validates input and sets ErrorText as it
 * goes. IsDirty is true after the save command and false after cancel, so the caller reads it once
 * the window has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Desktop.Wpf.Application;
using System.Collections.ObjectModel;
using BRASATEC.Data.Conjoint;
using BRASATEC.Application;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	internal class NewPricingInfoTableViewModel : ViewModelBase
	{
		#region Fields
		UniqueLabelManager labelmgr = new UniqueLabelManager();
		string label = string.Empty;
		string errortext = string.Empty;
		ObservableCollection<CheckBoxOption> participatingattributes;
		int priceattribute;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// The constructor is private, so instances come only from Create; setting CaseSensitive to
		/// false makes labels that differ only by letter case count as duplicates.
		/// </summary>
		NewPricingInfoTableViewModel()
		{
			CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
			CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
			labelmgr.CaseSensitive = false;
		}

		/// <summary>
		/// The command is matched by substring, so "CostPerLevel" gives a per-level Cost table, and
		/// any command without "Cost" gives IncrementalPrice; a null command throws at the first
		/// Contains call.
		/// </summary>
		public static NewPricingInfoTableViewModel Create(IAttributeInfo attinfo, PricingInfoViewModel pricinginfo, string command)
		{
			NewPricingInfoTableViewModel vm = new NewPricingInfoTableViewModel();

			// Set the table type based on the command used to create it.
			if (command.Contains("Cost"))
				vm.Type = PricingTableType.Cost;
			else
				vm.Type = PricingTableType.IncrementalPrice;

			// Set the per-level option based on the command used to create it.
			vm.PerLevel = command.Contains("PerLevel");

			// Fill in attributes that can have prices/costs to the vm.
			ObservableCollection<CheckBoxOption> attrowvms = new ObservableCollection<CheckBoxOption>();


			// Fill in attributes that can have prices to the vm for the new drop down box.

			List<ComboBoxOption> priceoptions = new List<ComboBoxOption>();

			// Each attribute index goes into exactly one of the two lists, depending on
			// GetAttributeIsPrice.
			for (int a = 0; a < attinfo.AttributeCount; a++)
			{
				if (!attinfo.GetAttributeIsPrice(a))
				{
					attrowvms.Add(new CheckBoxOption(attinfo.GetAttributeLabel(a), false, a, true));
				}
				else
				{
					// Check whether this attribute is already being used by an existing incremental price table.
					bool usedAlready = pricinginfo.PricingTables.Where(t => t.Type == PricingInfoTableViewModel.PricingTableVMType.IncrementalPrice && t.PriceAttribute == a)?.Count() > 0;
		

					// The "(already used)" suffix is only a marker, because the option stays
					// enabled and that price attribute can still be picked.
					priceoptions.Add(new ComboBoxOption { Name = attinfo.GetAttributeLabel(a) + (usedAlready?" (already used)":""),
						Value = a, IsEnabled = true });

				}
			}


			vm.ParticipatingAttributes = attrowvms;
			vm.AvailablePriceAttributes = priceoptions;

			// add all table labels to the ViewModel's label manager, preventing duplicate labels
			vm.labelmgr.AddRange(pricinginfo.PricingTables.Select(t => t.Label), true);
			// Labels from both price and cost tables are seeded, so the new label must differ from
			// every existing table of either kind.
			vm.labelmgr.AddRange(pricinginfo.CostTables.Select(t => t.Label), true);

			// make sure that the default table label is unique, and store it in the ViewModel
			vm.Label = vm.labelmgr.Uniqueify(vm.Type == PricingTableType.Cost ? "New Cost Table" : "New Price Table", false);

			return vm;
		}
		#endregion Constructors

		#region Properties

		public PricingTableType Type { get; private set; }

		public bool PerLevel { get; private set; }
		/// <summary>
		/// Picks one of four titles from PerLevel and Type.
		/// </summary>
		public string WindowTitle
		{
			get
			{
				if (PerLevel)
				{
					if (Type == PricingTableType.Cost)
						return "Add Cost Tables";
					else
						return "Add Incremental Price Tables";
				}
				else
				{
					if (Type == PricingTableType.Cost)
						return "Add a Cost Table";
					else
						return "Add an Incremental Price Table";
				}
			}
		}
		public ObservableCollection<CheckBoxOption> ParticipatingAttributes
		{
			get { return participatingattributes; }
			set { participatingattributes = value; }
		}

		public string ParticipatingAttributesText
		{
			get
			{
				if (PerLevel)
				{
					if (Type == PricingTableType.Cost)
						return "Select the attributes that have costs for each level:";
					else
						return "Select the attributes that have incremental prices for each level:";
				}
				else
				{
					if (Type == PricingTableType.Cost)
						return "Select the attributes that determine the cost:";
					else
						return "Select the attributes that determine the incremental price (to be added to base price):";
				}
			}
		}

		/// <summary>
		/// Only incremental price tables add onto a price attribute, so the picker is hidden for
		/// cost tables.
		/// </summary>
		public Visibility PriceAttributesVisibility
		{
			get
			{
				if (Type == PricingTableType.Cost)
					return Visibility.Collapsed;
				else
					return Visibility.Visible;
			}
		}

		public string PriceAttributesText
		{
			get
			{
				if (PerLevel)
					return "The incremental prices in these tables should be added to the following price attribute:";
				else
					return "The incremental prices in this table should be added to the following price attribute:";
			}
		}

		public IEnumerable<ComboBoxOption> AvailablePriceAttributes
		{
			get; private set;
		}

		/// <summary>
		/// This is a position in AvailablePriceAttributes, not an attribute index: with price
		/// attributes 2 and 3, index 1 refers to the option whose Value is 3.
		/// </summary>
		public int PriceAttributeSelectedIndex
		{
			get { return priceattribute; }
			set
			{
				priceattribute = value;
				RaisePropertyChanged("PriceAttributeSelectedIndex");
			}
		}

		/// <summary>
		/// In per-level mode the label box is hidden, and CanCloseWindowSave skips both label
		/// checks.
		/// </summary>
		public Visibility TableLabelVisibility
		{
			get
			{
				if (PerLevel)
					return Visibility.Collapsed;
				else
					return Visibility.Visible;
			}
		}

		/// <summary>
		/// A change notification is raised only when the text actually differs.
		/// </summary>
		public string Label
		{
			get { return label; }
			set
			{
				if (value != label)
				{
					label = value;
					RaisePropertyChanged("Label");
				}
			}
		}

		public string ErrorText
		{
			get { return errortext; }
			set { errortext = value; RaisePropertyChanged("ErrorText"); }
		}

		public bool IsDirty { get; private set; } = false;
		#endregion Properties

		#region private Commands
		public BasicCommand CloseWindowSaveCommand { get; private set; }
		/// <summary>
		/// The checks run in order (attributes, blank label, duplicate label), and the first
		/// failure sets ErrorText; with nothing checked and a blank label, only the attribute
		/// message shows. On success ErrorText is cleared.
		/// </summary>
		bool CanCloseWindowSave(object parameter)
		{
			if (ParticipatingAttributes.Count(v => v.IsChecked) < 1)
			{
				ErrorText = "Please select one or more attributes.";
				return false;
			}

			if (!PerLevel)
			{
				if (string.IsNullOrWhiteSpace(Label))
				{
					ErrorText = "The table label cannot be blank.";
					return false;
				}
				else if (!labelmgr.IsUnique(Label))
				{
					ErrorText = "There is already a table with this label.";
					return false;
				}
			}

			ErrorText = string.Empty;
			return true;
		}
		/// <summary>
		/// The save result is recorded even if the parameter is not a Window, in which case nothing
		/// is closed.
		/// </summary>
		void CloseWindowSave(object parameter)
		{
			IsDirty = true;
			if (parameter is Window w)
				w.Close();
		}

		public BasicCommand CloseWindowCancelCommand { get; private set; }
		/// <summary>
		/// Cancel leaves IsDirty false, so the caller discards the dialog's settings.
		/// </summary>
		void CloseWindowCancel(object parameter)
		{
			IsDirty = false;
			if (parameter is Window w)
				w.Close();
		}
		#endregion private Commands
	}
}
