/*
 * Backs the window for editing a conjoint exercise's pricing setup: base-price, incremental-price
 * and cost tables, a market size, user-defined variables, and a price checker that prices one
 * sample product. Create loads everything from the exercise, and ToModel builds a new PricingInfo
 * from the current edits. The price checker calls ToModel on every recompute, so unsaved edits are
 * priced at once. Table dirty events, variable list changes, sample product edits and the share
 * and market size setters all lead to ComputePriceCheckerResults. Selection and price checker
 * settings round-trip through a string store keyed by breadcrumbs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Menus;
using Synetors.Windows.Controls.Events;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	/// <summary>
	/// Only Create builds instances, because the constructor is private and the exercise, locale
	/// and read-only flag can only be set there.
	/// </summary>
	internal class PricingInfoViewModel : ViewModelBase, IPersistUIStateInfo
	{
		/// <summary>
		/// Source of both the attribute definitions and the pricing model that was loaded; nothing
		/// in this class writes back into it.
		/// </summary>
		private IConjointExerciseInfo exercise;
		/// <summary>
		/// Passed to option value conversion and to the pricing evaluator, so both parse the sample
		/// product's levels the same way.
		/// </summary>
		private CultureInfo locale;
		/// <summary>
		/// When true, CanCloseWindowSave refuses every save, whatever else is valid.
		/// </summary>
		private bool isreadonly;

		/// <summary>
		/// The pricing model as loaded; edits live in the table view models until ToModel builds a
		/// separate model.
		/// </summary>
		private IPricingInfo PricingInfo { get { return this.exercise.PricingInfo; } }

		/// <summary>
		/// Builds the commands and empty table lists only; Create fills them once the fields are
		/// set.
		/// </summary>
		private PricingInfoViewModel()
		{
			this.AddTableCommand = new BasicCommand(this.AddTable);
			this.RemoveTableCommand = new BasicCommand(this.RemoveTable);
			this.DeleteVariableCommand = new BasicCommand(this.DeleteVariable);
			this.CloseWindowSaveCommand = new BasicCommand(this.CloseWindowSave, this.CanCloseWindowSave);
			this.CloseWindowCancelCommand = new BasicCommand(this.CloseWindowCancel);
			this.SwapOrientationCommand = new BasicCommand(this.SwapOrientation);
			this.PricingTables = new ObservableCollection<PricingInfoTableViewModel>();
			this.CostTables = new ObservableCollection<PricingInfoTableViewModel>();
		}

		/// <summary>
		/// Loading order matters: base-price tables come first from the price attributes, then the
		/// stored tables are split by type, then the price checker row and variables are set up,
		/// and only then is the first recompute run.
		/// </summary>
		internal static PricingInfoViewModel Create(IConjointExerciseInfo exercise, CultureInfo locale, bool isreadonly)
		{
			var vm = new PricingInfoViewModel()
			{
				exercise = exercise,
				locale = locale,
				isreadonly = isreadonly,
			};

			// Each attribute flagged as price gets a base-price table; ToModel skips these, so
			// they are rebuilt from the attributes on every load rather than saved.
			for (int a = 0; a < vm.AttributeInfo.AttributeCount; a++)
			{
				if (vm.AttributeInfo.GetAttributeIsPrice(a))
				{
					var bptable = PricingInfoTableViewModel.CreateBasePrice(vm, vm.AttributeInfo, a);
					vm.PricingTables.Add(bptable);
				}
			}

			// Stored tables go to the pricing list if incremental and to the cost list otherwise,
			// and each one recomputes the price checker whenever its dirty state changes.
			for (int a = 0; a < vm.PricingInfo.Count; a++)
			{
				var tablevm = PricingInfoTableViewModel.FromModel(vm.PricingInfo.GetTable(a), vm, vm.AttributeInfo);
				if (tablevm.Type == PricingInfoTableViewModel.PricingTableVMType.IncrementalPrice)
				{
					vm.PricingTables.Add(tablevm);
				}
				else
				{
					vm.CostTables.Add(tablevm);
				}

				tablevm.IsDirtyChanged += (o, e) => vm.ComputePriceCheckerResults();
			}

			// The selection stays at -1 for an empty list, so only non-empty lists get their first
			// table selected.
			if (vm.PricingTableCount > 0)
			{
				vm.PricingSelectedIndex = 0;
			}
			if (vm.CostTableCount > 0)
			{
				vm.CostSelectedIndex = 0;
			}

			// The market size is kept among the user-defined variables under a reserved key; it is
			// lifted out here and filtered from the editable list below.
			if (vm.PricingInfo.UserDefinedVariables.ContainsKey("Reserved_Market_Size"))
			{
				vm.MarketSize = vm.PricingInfo.UserDefinedVariables["Reserved_Market_Size"];
			}

			// setup price checker attributes
			{
				// The sample product is one row keyed by attribute label, with every level blank
				// at first; the price checker and state persistence both read row 0.
				var data = new BindableDynamicDictionary();
				for(int a = 0; a< vm.AttributeInfo.AttributeCount; a++)
				{
					data[vm.AttributeInfo.GetAttributeLabel(a)] = string.Empty;
				}
				vm.PriceCheckerProduct = new DynamicDictionaryCollection(data) { data.EmptyCopy() };
				vm.PriceCheckerProduct.DictionaryValueChanged += (o, e) => vm.ComputePriceCheckerResults();
			}

			// Subscribing only after the list is filled keeps each initial Add from recomputing;
			// the single explicit call below covers them all.
			vm.UserDefinedVariables = new ObservableCollection<UDF>();
			foreach (var key in vm.PricingInfo.UserDefinedVariables.Keys)
			{
				if (key != "Reserved_Market_Size")
				{
					vm.UserDefinedVariables.Add(new UDF() { Label = key, Value = vm.PricingInfo.UserDefinedVariables[key] });
				}
			}
			// Only adds and removals raise this; UDF has no change notification, so editing an
			// existing label or value does not recompute.
			vm.UserDefinedVariables.CollectionChanged += (o, e) => vm.ComputePriceCheckerResults();

			// Must run after PriceCheckerProduct exists, since the method returns early while it
			// is null.
			vm.ComputePriceCheckerResults();

			// True if any attribute is a price attribute, e.g. flags false, true, false give true.
			// It is set before the view model is returned, so no change notification is raised.
			for(int a = 0; a<vm.AttributeInfo.AttributeCount; a++)
			{
				vm.HasPriceAttributes = vm.HasPriceAttributes || vm.AttributeInfo.GetAttributeIsPrice(a);
			}

			return vm;
		}

		/// <summary>
		/// Builds a new model so the loaded one is untouched; ComputePriceCheckerResults also uses
		/// it as the evaluator.
		/// </summary>
		internal IPricingInfo ToModel()
		{
			var model = new PricingInfo();
			foreach (var tablevm in this.PricingTables)
			{
				// Base-price tables are derived from the attributes in Create, so they are never
				// written to the model.
				if (tablevm.Type == PricingInfoTableViewModel.PricingTableVMType.BasePrice)
				{
					continue;
				}

				// create the table
				var table = model.AddTable(tablevm.Label, tablevm.ParticipatingAttributes, tablevm.PriceAttribute, this.AttributeInfo);

				// The model generates its own tuples from the participating attributes; a grid
				// with a different row count cannot be mapped, and the price checker turns this
				// exception into an error message.
				if (table.TupleCount != tablevm.TupleRows.Count())
				{
					throw new Exception("The tuple counts don't match.");
				}

				// set the values
				string valuefield = table.Type == PricingTableType.Cost ? "COST@INTERNAL" : "PRICE@INTERNAL";
				// Grid row a is paired with model tuple a, so the rows must be in the order
				// GetTuple returns. The value column is chosen from the model table's type, and a
				// non-string cell reads as null.
				for (int a = 0; a < table.TupleCount; a++)
				{
					// in the gui, grids are row ordered first and then the columns are the options for that row
					// but the save order is different, so we need to get the opposite indices
					string value = tablevm.TupleRows[a][valuefield] as string;

					var tuple = table.GetTuple(a);
					table.SetValue(tuple, value);
				}
			}
			// Cost tables follow the same steps as pricing tables, except that there is no
			// base-price case to skip.
			foreach (var tablevm in this.CostTables)
			{
				// create the table
				var table = model.AddTable(tablevm.Label, tablevm.ParticipatingAttributes, tablevm.PriceAttribute, this.AttributeInfo);

				if (table.TupleCount != tablevm.TupleRows.Count())
				{
					throw new Exception("The tuple counts don't match.");
				}

				// set the values
				string valuefield = table.Type == PricingTableType.Cost ? "COST@INTERNAL" : "PRICE@INTERNAL";
				for (int a = 0; a < table.TupleCount; a++)
				{
					// in the gui, grids are row ordered first and then the columns are the options for that row
					// but the save order is different, so we need to get the opposite indices
					string value = tablevm.TupleRows[a][valuefield] as string;

					var tuple = table.GetTuple(a);
					table.SetValue(tuple, value);
				}
			}

			// add the market size
			model.UserDefinedVariables.Add("Reserved_Market_Size", this.MarketSize);

			// add the user defined variables
			if (this.UserDefinedVariables != null)
			{
				// Runs after the market size entry, and CanCloseWindowSave rejects the reserved
				// label and duplicate labels, so a validated list adds each key once.
				foreach (var udf in this.UserDefinedVariables)
				{
					model.UserDefinedVariables.Add(udf.Label, udf.Value);
				}
			}

			return model;
		}
		#region Tab

		/// <summary>
		/// Restored by LoadStateInfo and saved by SaveStateInfo; it has no change notification of
		/// its own.
		/// </summary>
		public int SelectedTabIndex { get; set; } = 0;

		#endregion

		#region Attribute Info
		public IAttributeInfo AttributeInfo { get { return exercise.AttributeInfo; } }
		#endregion
		#region Pricing

		/// <summary>
		/// Holds the base-price tables first, then incremental ones; RemoveTable only removes the
		/// incremental ones from it.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<PricingInfoTableViewModel> PricingTables { get; set; }

		/// <summary>
		/// Not notified automatically; each command that changes the lists raises this name itself.
		/// </summary>
		public int PricingTableCount
		{
			get
			{
				return this.PricingTables == null ? 0 : this.PricingTables.Count();
			}
		}

		/// <summary>
		/// -1 means nothing is selected, which is the value kept when there are no pricing tables.
		/// </summary>
		private int pricingselectedindex = -1;
		public int PricingSelectedIndex
		{
			get { return this.pricingselectedindex; }
			set
			{
				this.pricingselectedindex = value;
				this.RaisePropertyChanged("PricingSelectedIndex");
			}
		}
		#endregion

		#region Cost

		public System.Collections.ObjectModel.ObservableCollection<PricingInfoTableViewModel> CostTables { get; set; }

		/// <summary>
		/// Like PricingTableCount, this is raised by name after each add or remove.
		/// </summary>
		public int CostTableCount
		{
			get
			{
				return this.CostTables == null ? 0 : this.CostTables.Count();
			}
		}

		/// <summary>
		/// -1 means no cost table is selected.
		/// </summary>
		private int costselectedindex = -1;
		public int CostSelectedIndex
		{
			get { return this.costselectedindex; }
			set
			{
				this.costselectedindex = value;
				this.RaisePropertyChanged("CostSelectedIndex");
			}
		}
		#endregion

		#region Price Checker
		/// <summary>
		/// A one-row collection of attribute label to chosen level text; a change to a value
		/// triggers a recompute.
		/// </summary>
		public DynamicDictionaryCollection PriceCheckerProduct { get; private set; }

		/// <summary>
		/// Replaced with a new collection on each successful recompute instead of being edited in
		/// place.
		/// </summary>
		public ObservableCollection<PriceCheckerResult> PriceCheckerResults { get; private set; }

		/// <summary>
		/// One row per table returned by the evaluator, holding that table's price and cost for the
		/// sample product.
		/// </summary>
		internal class PriceCheckerResult
		{
			public string Table { get; set; }
			public double Price { get; set; }
			public double Cost { get; set; }
		}

		/// <summary>
		/// Always holds Price, plus Cost and Profit when total cost is above zero.
		/// </summary>
		public ObservableCollection<PriceCheckerTotal> PriceCheckerTotals { get; private set; }

		internal class PriceCheckerTotal
		{
			public string Metric { get; set; }
			public double Total { get; set; }
		}

		/// <summary>
		/// Turns the chosen level labels into per-attribute numbers, builds a model from the
		/// current edits, and asks it for a price and cost per table. Any exception goes to
		/// PriceCheckerError instead of being thrown to the caller.
		/// </summary>
		private void ComputePriceCheckerResults()
		{
			UIServices.SetBusyState();

			try
			{
				// clear the error
				this.PriceCheckerError = null;

				if (this.PriceCheckerProduct == null)
				{
					return;
				}

				var attributes = this.PriceCheckerProduct[0];

				// get the array of selected attributes
				var selectedattributes = new string[this.AttributeInfo.AttributeCount];
				for (int a = 0; a < this.AttributeInfo.AttributeCount; a++)
				{
					string label = this.AttributeInfo.GetAttributeLabel(a);
					// A missing or null level becomes an empty string, so a partly filled sample
					// product can still be evaluated.
					selectedattributes[a] = attributes.ContainsKey(label) && attributes[label] != null ? (string)attributes[label] : string.Empty;
				}

				var scenariooptionvalues = new ScenarioOption()
				{
					Label = "pricecheck",
					Variables = selectedattributes,
				}.ToOptionValues(this.exercise, this.locale, true).ToArray();

				// Attributes without a value stay 0 in the sample product.
				double[] sampleproduct = new double[scenariooptionvalues.Length];
				for (int a = 0; a < this.AttributeInfo.AttributeCount; a++)
				{
					if (scenariooptionvalues[a].Value.HasValue)
					{
						sampleproduct[a] = scenariooptionvalues[a].Value.Value;
					}
				}

				// Without assumptions, share and market size are both 1. With them, e.g. share 50
				// gives 0.5, 150 clamps to 1 and -10 clamps to 0.
				double expectedshare = 1, marketsize = 1;
				if (this.UsePriceCheckAssumptions)
				{
					expectedshare = Math.Min(this.PriceCheckShare / 100.0, 1);
					expectedshare = Math.Max(expectedshare, 0);
					marketsize = this.PriceCheckMarketSize;
				}

				// Evaluates the current unsaved edits; a tuple count mismatch in ToModel ends up
				// in the catch below.
				var pricingevaluator = (IPricingEvaluator)this.ToModel();

				var results = new ObservableCollection<PriceCheckerResult>();
				var totals = new ObservableCollection<PriceCheckerTotal>();

				if (pricingevaluator != null)
				{
					var pricingconfiguration = pricingevaluator.EvaluatePriceCheck(sampleproduct, expectedshare, marketsize, this.exercise, this.locale);

					// populate the results
					foreach (var table in pricingconfiguration.Keys)
					{
						results.Add(new PriceCheckerResult()
						{
							Table = table,
							Price = pricingconfiguration[table][0],
							Cost = pricingconfiguration[table][1],
						});
					}

					// add up the totals
					double price = pricingconfiguration.Sum(x => x.Value[0]);
					totals.Add(new PriceCheckerTotal() { Metric = "Price", Total = price });
					double cost = pricingconfiguration.Sum(x => x.Value[1]);
					if (cost > 0)
					{
						this.PriceCheckerCostResultsVisibility = Visibility.Visible;
						totals.Add(new PriceCheckerTotal() { Metric = "Cost", Total = cost });
						totals.Add(new PriceCheckerTotal() { Metric = "Profit", Total = price - cost });
					}
					else
					{
						this.PriceCheckerCostResultsVisibility = Visibility.Collapsed;
					}
				}

				// raise
				this.PriceCheckerResults = results;
				this.RaisePropertyChanged("PriceCheckerResults");
				this.PriceCheckerTotals = totals;
				this.RaisePropertyChanged("PriceCheckerTotals");
			}
			catch (Exception ex)
			{
				// set the error and make sure the results are cleared
				this.PriceCheckerError = "The price checker encountered an error trying to calculate prices and/or costs.  Please check to make sure settings are correct.  More info: " + ex.Message;
			}
		}

		// orientation
		private Orientation pricecheckerorientation = Orientation.Vertical;
		/// <summary>
		/// The setter is private; only SwapOrientation and LoadStateInfo change it.
		/// </summary>
		public Orientation PriceCheckerOrientation
		{
			get { return this.pricecheckerorientation; }
			private set
			{
				this.pricecheckerorientation = value;
				this.RaisePropertyChanged("PriceCheckerOrientation");
			}
		}

		public BasicCommand SwapOrientationCommand { get; private set; }
		/// <summary>
		/// Flips between vertical and horizontal on each call; the parameter is ignored.
		/// </summary>
		private void SwapOrientation(object parameter)
		{
			if (this.PriceCheckerOrientation == Orientation.Vertical)
			{
				this.PriceCheckerOrientation = Orientation.Horizontal;
			}
			else
			{
				this.PriceCheckerOrientation = Orientation.Vertical;
			}
		}

		// assumptions
		private bool usepricecheckassumptions;
		/// <summary>
		/// Unlike the share and market size setters, this setter does not recompute, so the flag
		/// takes effect at the next recompute. Its state key is named UsePriceCheckShare.
		/// </summary>
		public bool UsePriceCheckAssumptions
		{
			get { return this.usepricecheckassumptions; }
			set
			{
				this.usepricecheckassumptions = value;
				this.RaisePropertyChanged("UsePriceCheckAssumptions");
			}
		}

		// the share
		private int pricecheckshare = 50;
		/// <summary>
		/// A whole-number percentage, divided by 100 and clamped to 0..1 when used. Each set
		/// recomputes, including the one made by LoadStateInfo.
		/// </summary>
		public int PriceCheckShare
		{
			get { return this.pricecheckshare; }
			set
			{
				this.pricecheckshare = value;
				this.RaisePropertyChanged("PriceCheckShare");
				this.ComputePriceCheckerResults();
			}
		}

		// the market size
		private int pricecheckmarketsize = 1;
		/// <summary>
		/// Used only by the price checker; it is separate from the string MarketSize saved into the
		/// model.
		/// </summary>
		public int PriceCheckMarketSize
		{
			get { return this.pricecheckmarketsize; }
			set
			{
				this.pricecheckmarketsize = value;
				this.RaisePropertyChanged("PriceCheckMarketSize");
				this.ComputePriceCheckerResults();
			}
		}

		// cost results
		private Visibility pricecheckercostresultsvisibility = Visibility.Collapsed;
		/// <summary>
		/// Only changed after a successful evaluation; Collapsed until then.
		/// </summary>
		public Visibility PriceCheckerCostResultsVisibility
		{
			get { return this.pricecheckercostresultsvisibility; }
			private set
			{
				this.pricecheckercostresultsvisibility = value;
				this.RaisePropertyChanged("PriceCheckerCostResultsVisibility");
			}
		}

		// error text
		private string pricecheckererror = string.Empty;
		/// <summary>
		/// Cleared to null at the start of each recompute, and set to the exception text on
		/// failure.
		/// </summary>
		public string PriceCheckerError
		{
			get { return this.pricecheckererror; }
			set
			{
				this.pricecheckererror = value;
				this.RaisePropertyChanged("PriceCheckerError");
			}
		}
		#endregion

		#region User Defined Variables

		private ObservableCollection<UDF> userdefinedvariables;
		public ObservableCollection<UDF> UserDefinedVariables
		{
			get { return this.userdefinedvariables; }
			set
			{
				this.userdefinedvariables = value;
				this.RaisePropertyChanged("UserDefinedVariables");
			}
		}

		public object SelectedUDFs { get; set; }

		/// <summary>
		/// A plain editable row with no change notification; label and value are saved as a key and
		/// value of the model's variables.
		/// </summary>
		internal class UDF
		{
			public string Label { get; set; }
			public string Value { get; set; }
		}
		#endregion

		#region Market Size/Errors

		/// <summary>
		/// Kept as text and saved under the reserved key; CanCloseWindowSave only checks for null
		/// or empty, so whitespace passes. Setting it marks the view model dirty.
		/// </summary>
		private string marketsize = "1";
		public string MarketSize
		{
			get { return marketsize; }
			set
			{
				this.marketsize = value;
				this.IsDirty = true;
				this.RaisePropertyChanged("MarketSize");
			}
		}

		/// <summary>
		/// Written as a side effect of CanCloseWindowSave, which clears it and then sets the first
		/// failing rule's message.
		/// </summary>
		private string errortext = string.Empty;
		public string ErrorText {
			get { return this.errortext; }
			set { this.errortext = value; this.RaisePropertyChanged("ErrorText"); }
		}

		#endregion

		#region Dirty
		private bool isdirty;
		public event EventHandler IsDirtyChanged;
		/// <summary>
		/// The setter raises both notifications even if the value does not change. Table removals,
		/// variable deletions and market size edits set it to true; cancel clears it.
		/// </summary>
		public bool IsDirty {
			get { return isdirty; }
			internal set {
				this.isdirty = value;
				this.RaisePropertyChanged("IsDirty");
				this.IsDirtyChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion
		#region Interface

		/// <summary>
		/// Whether or not this conjoint exercise has price attributes.
		/// </summary>
		public bool HasPriceAttributes { get; private set; }
		public BasicCommand AddTableCommand { get; private set; }
		/// <summary>
		/// The parameter carries the owner window and the menu item whose Tag picks the kind of new
		/// table. After the dialog returns, a dirty dialog view model means the user confirmed.
		/// Labels are made unique only in the per-level branch.
		/// </summary>
		private void AddTable(object parameter)
		{
			var eParam = parameter as EventToCommandArgs;
			var window = eParam.CommandParameter as Window;

			var tag = (string)((Synetors.Controls.Menus.XamMenuItem)eParam.Sender).Tag;

			var tablevm = NewPricingInfoTableViewModel.Create(this.AttributeInfo, this, tag);
			WindowViewLoadService.ShowWindow(tablevm, true, window);

			// if its dirty that means they saved and want to add it
			if (tablevm.IsDirty)
			{
				// make sure the name is unique
				var name_service = new UniqueLabelManager();
				name_service.AddRange(this.PricingTables.Select(t => t.Label), true);
				name_service.AddRange(this.CostTables.Select(t => t.Label), true);

				// A new table of PricingTableType.Cost goes to the cost list, while Increment
				// tables go to the pricing list.
				bool addtocost = tablevm.Type == PricingTableType.Cost;
				if (tablevm.PerLevel)
				{
					// The count before adding is the index of the first new table, e.g. 3 cost
					// tables plus 2 new ones selects index 3.
					int originalselectedindex = addtocost ? this.CostTableCount : this.PricingTableCount;
					var tableslist = new List<PricingInfoTableViewModel>();
					// One single-attribute table per checked attribute, named from that attribute
					// plus a type suffix, e.g. "Size [Incremental]", made unique against the
					// existing labels.
					foreach (int index in tablevm.ParticipatingAttributes.IndicesOf(x => x.IsChecked))
					{
						// if its addtocost then price attribute index is -1
						// otherwise
						int priceattributeindex = -1;
						string costincr = "[Cost]";
						if (tablevm.Type == PricingTableType.IncrementalPrice)
						{
							// The dropdown index maps to an attribute index through the available
							// price attributes; cost tables keep -1.
							priceattributeindex = tablevm.AvailablePriceAttributes.ToArray()[tablevm.PriceAttributeSelectedIndex].Value;
							costincr = "[Incremental]";
						}
						string name = $"{this.AttributeInfo.GetAttributeLabel(index)} {costincr}";

						tableslist.Add(PricingInfoTableViewModel.CreateNew(this, this.AttributeInfo, name_service.Uniqueify(name, true), priceattributeindex, new[] { index }));
					}
					foreach (var table in tableslist)
					{
						table.IsDirtyChanged += (o, e) => this.ComputePriceCheckerResults();

						if (addtocost)
						{
							this.CostTables.Add(table);
						}
						else
						{
							this.PricingTables.Add(table);
						}
					}
					this.RaisePropertyChanged("PricingTables");
					this.RaisePropertyChanged("CostTables");
					this.RaisePropertyChanged("PricingTableCount");
					this.RaisePropertyChanged("CostTableCount");

					if (addtocost)
					{
						this.CostSelectedIndex = originalselectedindex;
					}
					else
					{
						this.PricingSelectedIndex = originalselectedindex;
					}
				}
				else
				{
					// if its addtocost then price attribute index is -1
					// otherwise
					int priceattributeindex = -1;
					if (tablevm.Type == PricingTableType.IncrementalPrice)
					{
						priceattributeindex = tablevm.AvailablePriceAttributes.ToArray()[tablevm.PriceAttributeSelectedIndex].Value;
					}
					// One table covering all checked attributes, under the label typed in the
					// dialog as given.
					var tablearray = tablevm.ParticipatingAttributes.IndicesOf(x => x.IsChecked).ToArray();
					var table = PricingInfoTableViewModel.CreateNew(this, this.AttributeInfo, tablevm.Label, priceattributeindex, tablearray);

					if (addtocost)
					{
						this.CostTables.Add(table);
					}
					else
					{
						this.PricingTables.Add(table);
					}
					table.IsDirtyChanged += (o, e) => this.ComputePriceCheckerResults();

					this.RaisePropertyChanged("PricingTables");
					this.RaisePropertyChanged("CostTables");
					this.RaisePropertyChanged("PricingTableCount");
					this.RaisePropertyChanged("CostTableCount");

					// Selects the table just appended, which is the last one in its list.
					if (addtocost)
					{
						this.CostSelectedIndex = this.CostTableCount - 1;
					}
					else
					{
						this.PricingSelectedIndex = this.PricingTableCount - 1;
					}
				}

				//and recompute pricing in the price checker
				this.ComputePriceCheckerResults();
			}
		}

		public BasicCommand RemoveTableCommand { get; private set; }
		/// <summary>
		/// The parameter pairs the table with the window that owns the confirmation box. A
		/// base-price table matches neither branch, so no list changes, but IsDirty is still set
		/// and results are recomputed.
		/// </summary>
		private void RemoveTable(object parameter)
		{
			var tablevmagg = (PricingTableVMAggregator)parameter;

			var result = MessageBox.Show(tablevmagg.Window, "Are you sure you want to remove this table?", SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
			if (result == MessageBoxResult.No)
			{
				return;
			}

			if (tablevmagg.TableVM.Type == PricingInfoTableViewModel.PricingTableVMType.IncrementalPrice)
			{
				int index = this.PricingTables.IndexOf(tablevmagg.TableVM);
				this.PricingTables.RemoveAt(index);
			}
			else if (tablevmagg.TableVM.Type == PricingInfoTableViewModel.PricingTableVMType.Cost)
			{
				int index = this.CostTables.IndexOf(tablevmagg.TableVM);
				this.CostTables.RemoveAt(index);
			}
			this.IsDirty = true;

			this.ComputePriceCheckerResults();
			this.RaisePropertyChanged("PricingTables");
			this.RaisePropertyChanged("CostTables");
			this.RaisePropertyChanged("PricingTableCount");
			this.RaisePropertyChanged("CostTableCount");
		}

		public BasicCommand DeleteVariableCommand { get; private set; }
		/// <summary>
		/// Replaces the grid's own delete prompt with a yes/no box; answering No cancels the grid's
		/// deletion.
		/// </summary>
		private void DeleteVariable(object parameter)
		{
			Window window = null;
			var args = parameter as EventToCommandArgs;
			window = args.CommandParameter as Window;

			var eventargs = args.Arguments as RecordsDeletingEventArgs;
			eventargs.DisplayPromptMessage = false;

			string msg = "Are you sure you want to remove this variable?";
			if (eventargs.Records.Count() > 1)
			{
				msg = "Are you sure you want to remove these variables?";
			}

			var result = MessageBox.Show(window, msg, SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
			if (result == MessageBoxResult.No)
			{
				eventargs.Cancel = true;
				return;
			}

			// This assumes a standard item collection.  Basically if you bind directly
			// to the data item the risk is that the column and row are the same, i.e. the grid
			// isn't really made up of data items, but is bound directly to same data source.
			// You want to use a pseudo collection. Data item indices are 0-based
			var indices = eventargs.Records.Select(r => ((DataRecord)r).DataItemIndex).OrderByDescending(x => x);
			foreach (var index in indices)
			{
				this.UserDefinedVariables.RemoveAt(index);
				this.IsDirty = true;
			}
			this.ComputePriceCheckerResults();
		}

		public BasicCommand CloseWindowSaveCommand { get; private set; }
		/// <summary>
		/// Also serves as validation: it clears ErrorText, then stops at the first rule that fails
		/// and leaves that message. The order is read-only, blank market size, and then per
		/// variable: missing label, numeric label, reserved or duplicate label (case-sensitive),
		/// missing value.
		/// </summary>
		private bool CanCloseWindowSave(object parameter)
		{
			this.ErrorText = string.Empty;

			if (this.isreadonly)
			{
				this.ErrorText = "Pricing information is read only.  Changes cannot be saved.";
				return false;
			}

			// reasonable checks
			if (string.IsNullOrEmpty(this.MarketSize))
			{
				this.ErrorText = "Market size cannot be blank.";
				return false;
			}

			// user defined labels/values cannot be empty
			var udflabels = new HashSet<string>();
			foreach (var udf in this.UserDefinedVariables)
			{
				if (string.IsNullOrWhiteSpace(udf.Label))
				{
					this.ErrorText = "A user-defined variable is missing a label.";
					return false;
				}
				else if (udf.Label.IsNumber(SimulatorApp.AppSettings.CurrentCulture, false))
				{
					this.ErrorText = "A user-defined variable cannot have a number as a label.";
					return false;
				}
				else if (udf.Label == "Reserved_Market_Size" || !udflabels.Add(udf.Label))
				{
					this.ErrorText = "Each user-defined variable must have a unique label.";
					return false;
				}

				if (string.IsNullOrWhiteSpace(udf.Value))
				{
					this.ErrorText = "A user-defined variable is missing a value.";
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Closes the window and leaves IsDirty as it is, while cancel clears it.
		/// </summary>
		private void CloseWindowSave(object parameter)
		{
			Window window;
			if ((window = (parameter as Window)) != null)
			{
				window.Close();
			}
		}


		public BasicCommand CloseWindowCancelCommand { get; private set; }
		/// <summary>
		/// Clearing IsDirty before closing marks the edits as discarded to anything watching
		/// IsDirty or IsDirtyChanged.
		/// </summary>
		private void CloseWindowCancel(object parameter)
		{
			this.IsDirty = false;

			Window window;
			if ((window = (parameter as Window)) != null)
			{
				window.Close();
			}
		}

		#endregion

		#region IPersistUIStateInfo

		/// <summary>
		/// With no breadcrumbs, nothing loads. Keys look like
		/// "Main.Sim.PricingInfoViewModel.PriceCheckShare" for breadcrumbs Main and Sim. Each key
		/// is optional, and restored indices are not range-checked.
		/// </summary>
		void IPersistUIStateInfo.LoadStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
		{
			if (breadcrumbs != null && breadcrumbs.Count() > 0)
			{
				string key = string.Join(".", breadcrumbs) + ".PricingInfoViewModel";

				if (stateinfostore.ContainsKey(key + ".SelectedTabIndex"))
				{
					this.SelectedTabIndex = Convert.ToInt32(stateinfostore[key + ".SelectedTabIndex"]);
				}
				if (stateinfostore.ContainsKey(key + ".PricingSelectedIndex"))
				{
					this.PricingSelectedIndex = Convert.ToInt32(stateinfostore[key + ".PricingSelectedIndex"]);
				}
				if (stateinfostore.ContainsKey(key + ".CostSelectedIndex"))
				{
					this.CostSelectedIndex = Convert.ToInt32(stateinfostore[key + ".CostSelectedIndex"]);
				}

				// the price checker attributes
				for (int a = 0; a<this.AttributeInfo.AttributeCount; a++)
				{
					// Levels are stored by attribute position but written back under the
					// attribute's current label.
					if (stateinfostore.ContainsKey(key + ".PriceCheckerProduct." + a.ToString()))
					{
						this.PriceCheckerProduct[0][this.AttributeInfo.GetAttributeLabel(a)] = stateinfostore[key + ".PriceCheckerProduct." + a.ToString()];
					}
				}

				if (stateinfostore.ContainsKey(key + ".Orientation"))
				{
					this.PriceCheckerOrientation = stateinfostore[key + ".Orientation"].FromString<Orientation>();
				}
				if (stateinfostore.ContainsKey(key + ".UsePriceCheckShare"))
				{
					this.UsePriceCheckAssumptions = Convert.ToBoolean(stateinfostore[key + ".UsePriceCheckShare"], CultureInfo.InvariantCulture);
				}
				// These setters recompute, so restoring a share or market size reprices the sample
				// product straight away.
				if (stateinfostore.ContainsKey(key + ".PriceCheckShare"))
				{
					this.PriceCheckShare = Convert.ToInt32(stateinfostore[key + ".PriceCheckShare"]);
				}
				if (stateinfostore.ContainsKey(key + ".PriceCheckMarketSize"))
				{
					this.PriceCheckMarketSize = Convert.ToInt32(stateinfostore[key + ".PriceCheckMarketSize"]);
				}
			}
		}

		/// <summary>
		/// Writes every key LoadStateInfo reads, under the same prefix; the boolean uses the
		/// invariant culture to match its invariant parse.
		/// </summary>
		void IPersistUIStateInfo.SaveStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
		{
			if (breadcrumbs != null && breadcrumbs.Count() > 0)
			{
				string key = string.Join(".", breadcrumbs) + ".PricingInfoViewModel";

				stateinfostore[key + ".SelectedTabIndex"] = this.SelectedTabIndex.ToString();
				stateinfostore[key + ".PricingSelectedIndex"] = this.PricingSelectedIndex.ToString();
				stateinfostore[key + ".CostSelectedIndex"] = this.CostSelectedIndex.ToString();

				// the price checker attributes
				for (int a = 0; a < this.AttributeInfo.AttributeCount; a++)
				{
					// A non-string level is stored as null.
					stateinfostore[key + ".PriceCheckerProduct." + a.ToString()] = this.PriceCheckerProduct[0][this.AttributeInfo.GetAttributeLabel(a)] as string;
				}

				stateinfostore[key + ".Orientation"] = this.PriceCheckerOrientation.ToString();
				stateinfostore[key + ".UsePriceCheckShare"] = this.UsePriceCheckAssumptions.ToString(CultureInfo.InvariantCulture);
				stateinfostore[key + ".PriceCheckShare"] = this.PriceCheckShare.ToString();
				stateinfostore[key + ".PriceCheckMarketSize"] = this.PriceCheckMarketSize.ToString();
			}
		}

		#endregion
	}

	/// <summary>
	/// Bundles a table with its owning window so RemoveTable gets both from one command parameter.
	/// </summary>
	internal class PricingTableVMAggregator
	{
		public PricingInfoTableViewModel TableVM { get; set; }
		public Window Window { get; set; }
	}
}
