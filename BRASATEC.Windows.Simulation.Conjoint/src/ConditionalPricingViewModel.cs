using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Globalization;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	/// <summary>
	/// Per-conjoint view model for the conditional pricing screen
	/// </summary>
	class ConditionalPricingViewModel : ViewModelBase
	{
		private IAttributeInfo attinfo;
		private UniqueLabelManager uniquelabelmanager;
		private bool isreadonly;
		private bool _isdirty;
		private string errortext = string.Empty;

		public CultureInfo Locale { get; private set; }

		/// <summary>
		/// Collection of all conditional price information view models
		/// </summary>
		public ObservableCollection<ConditionalPricingTableViewModel> PricingTables { get; set; }

		public int TableCount
		{
			get
			{
				if (PricingTables == null)
				{
					return 0;
				}

				return PricingTables.Count();
			}
		}

		public event EventHandler IsDirtyChanged;

		/// <summary>
		/// The flag for knowing if data in this view model is dirty
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return _isdirty;
			}

			internal set
			{
				_isdirty = value;
				RaisePropertyChanged("IsDirty");

				if (IsDirtyChanged != null)
				{
					IsDirtyChanged(this, EventArgs.Empty);
				}
			}
		}

		public string ErrorText
		{
			get
			{
				return errortext;
			}

			set
			{
				errortext = value;
				RaisePropertyChanged("ErrorText");
			}
		}

		/// <summary>
		/// The index into the array of pricing tables for which pricing table is
		/// currently open for editing.  -1 if none of them are
		/// </summary>
		public int SelectedIndex { get; set; } = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		private ConditionalPricingViewModel()
		{
			// Set up commands
			this.AddConditionalPriceTableCommand = new BasicCommand(new Action<object>(this.AddConditionalPriceTable), new Predicate<object>(this.CanAddConditionalPriceTable));
			this.RemovePricingTableCommand = new BasicCommand(new Action<object>(this.RemovePricingTable));
			this.CloseWindowSaveCommand = new BasicCommand(new Action<object>(this.CloseWindowSave), new Predicate<object>(this.CanCloseWindowSave));
			this.CloseWindowCancelCommand = new BasicCommand(new Action<object>(this.CloseWindowCancel));

			this.uniquelabelmanager = new UniqueLabelManager();

			this.PricingTables = new ObservableCollection<ConditionalPricingTableViewModel>();
		}

		/// <summary>
		/// Creation method
		/// </summary>
		/// <param name="attinfo">attribute information</param>
		/// <returns>a newly created instance</returns>
		public static ConditionalPricingViewModel Create(IConditionalPriceInfo externalcpinfo, IConditionalPriceInfo localcpinfo, IAttributeInfo attinfo, CultureInfo locale, bool isreadonly)
		{
			// Create
			ConditionalPricingViewModel vm = new ConditionalPricingViewModel();

			vm.Locale = locale;
			vm.isreadonly = isreadonly;

			// Store attribute info
			vm.attinfo = attinfo;

			// Create view models for each conditional price table
			vm.AddTables(externalcpinfo, true);
			// External tables load first, so they always come before local ones in PricingTables.
			vm.AddTables(localcpinfo, false);

			// Select the first table by default
			if (vm.PricingTables.Count() > 0)
			{
				vm.SelectedIndex = 0;
			}

			return vm;
		}

		// Shared code to initialize from conditional price info
		private void AddTables(IConditionalPriceInfo cpinfo, bool externalreadonly)
		{
			// I know, null is kinda yucky, but that is OK right now
			if (cpinfo == null)
			{
				return;
			}

			// Create view models for each conditional price table
			for (int i = 0; i < cpinfo.Count; i++)
			{
				int priceattidx = -1;
				int[] indices = null;
				int[][] tuples = null;
				double[] values = null;
				string[] labels = null;

				cpinfo.GetTable(i, out priceattidx, out indices, out tuples, out values, out labels);
				ConditionalPricingTableViewModel vm = ConditionalPricingTableViewModel.FromModel(this, this.attinfo, priceattidx, indices, tuples, labels, values, cpinfo.IsTableEnabled(i));
				vm.ExternalReadOnly = externalreadonly;
				// The label manager keeps table names unique when several tables price the same
				// attribute. Its entry is released on removal so the name can be reused.
				vm.PricingTableName = uniquelabelmanager.Uniqueify(this.attinfo.GetAttributeLabel(priceattidx), true);
				vm.UseMissingLevels = cpinfo.IsMissingsIncluded(i);
				// Tables loaded from stored data are wired here. A table can only set the
				// collection dirty, never clear it.
				vm.IsDirtyChanged += (object sender, EventArgs args) => { 
					// If any tables become dirty, the collection becomes dirty
					this.IsDirty |= vm.IsDirty;
				};

				this.PricingTables.Add(vm);
			}
		}

		#region Add conditional price table code

		/// <summary>
		/// Add conditional price table command
		/// </summary>
		public BasicCommand AddConditionalPriceTableCommand { get; private set; }

		/// <summary>
		/// Can we add a conditional price table?
		/// </summary>
		/// <param name="obj">ignored</param>
		/// <returns>true - always</returns>
		private bool CanAddConditionalPriceTable(object obj)
		{
			return true;
		}

		/// <summary>
		/// Add conditional price info
		/// </summary>
		/// <param name="parameter">the owner window</param>
		private void AddConditionalPriceTable(object parameter)
		{
			// Create a conditional price info view model
			ConditionalPricingTableViewModel vm = ConditionalPricingTableViewModel.CreateNew(this, this.attinfo);

			// Show it as a modal window
			WindowViewLoadService.ShowWindow(vm, true, (Window)parameter);

			// If dirty, add it to our list
			if (vm.IsDirty)
			{
				// Get the corresponding attribute label
				vm.PricingTableName = uniquelabelmanager.Uniqueify(this.attinfo.GetAttributeLabel(vm.PriceAttributeIdx), true);

				// The new one is always fresh
				vm.FillPriceRowsFromScratch();

				// Add it, the collection is dirty
				this.PricingTables.Add(vm);

				// But open up the new one
				SelectedIndex = PricingTables.Count() - 1;
				RaisePropertyChanged("SelectedIndex");
			}

			// The dirty state is the OR'ing of all code branches leading here
			this.IsDirty |= vm.IsDirty;

			RaisePropertyChanged("PricingTables");
			RaisePropertyChanged("TableCount");
		}

		#endregion Add conditional price table code

		#region Remove pricing table code

		/// <summary>
		/// Remove a pricing table command
		/// </summary>
		public BasicCommand RemovePricingTableCommand { get; private set; }

		/// <summary>
		/// Remove a price table,
		/// </summary>
		/// <param name="parameter">the price table to remove</param>
		private void RemovePricingTable(object parameter)
		{
			ConditionalPricingTableViewModel vm = parameter as ConditionalPricingTableViewModel;

			if (vm != null && PricingTables.Contains(vm) &&
				MessageBox.Show("Are you sure you want to delete this conditional price table?", SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				uniquelabelmanager.Remove(vm.PricingTableName);
				PricingTables.Remove(vm);
				// Removing the last table leaves no table to raise a dirty event, so the flag is
				// set directly.
				IsDirty = true; // Tricky! Need it to be dirty if deleting the last one!

				RaisePropertyChanged("PricingTables");
				RaisePropertyChanged("TableCount");
			}
		}

		#endregion Remove pricing table code

		#region Save all data code

		public BasicCommand CloseWindowSaveCommand { get; private set; }

		private void CloseWindowSave(object parameter)
		{
			// Closing through Save marks the whole collection dirty even without edits. Cancel
			// clears it, so IsDirty tells the caller whether to write back.
			this.IsDirty = true;

			Window w = parameter as Window;
			if (w != null)
			{
				w.Close();
			}
		}

		private bool CanCloseWindowSave(object parameter)
		{
			// WPF re-evaluates this predicate often, so ErrorText is reset first and always
			// reflects the latest failed rule or stays empty.
			ErrorText = string.Empty;

			if (isreadonly)
			{
				ErrorText = "Conditional price information is read only.  Changes cannot be saved.";
				return false;
			}

			// Verify no duplicates of any included attribute price
			HashSet<int> usedcondpricingattributes = new HashSet<int>();
			foreach (ConditionalPricingTableViewModel vm in this.PricingTables)
			{
				// Only included tables compete for a price attribute. Several unchecked tables may
				// share one.
				if (vm.IsIncluded && !usedcondpricingattributes.Add(vm.PriceAttributeIdx))
				{
					ErrorText = "Attribute '" + this.attinfo.GetAttributeLabel(vm.PriceAttributeIdx) + "' has more than one table checked.  Please check only one table for this attribute.";
					return false;
				}

				if (vm.IsIncluded)
				{
					// All blank isn't allowed
					if (vm.ConditionalPriceRows.All(v => !v.ContainsKey("Value") || v["Value"] == null || string.IsNullOrEmpty(v["Value"].ToString())))
					{
						ErrorText = string.Format("Table '{0}' must contain values if checked.", vm.PricingTableName);
						return false;
					}

					// Some other rules kick in if we are that in our honored state where the
					//  number of rows matches the case count and have Not Visited in
					//  any of the rows
					bool usemissing = vm.UseMissingLevels;
					bool hasallrows = false;

					// The full grid size is the product of level counts over every participating
					// attribute. For example, participating attributes with 3 and 4 levels give 12
					// rows.
					int numrows = vm.ParticipatingAttributeIndices.Select(a => this.attinfo.GetAttributeLevelCount(a)).Aggregate((acc, val) => acc * val);
					// A row count above the full grid means the table also carries missing-level
					// rows. Only then is hasallrows set and the 'N/A' block handling used.
					if (vm.ConditionalPriceRows.Count() > numrows)
					{
						// Missing values means we multiply by (numlevels + 1) everywhere except the first
						//  one because the missing values are at the end of the attribute
						int expectednumrows = this.attinfo.GetAttributeLevelCount(vm.PriceAttributeIdx);
						// The price attribute gets no extra missing level. Each other
						// participating attribute adds one. For example, a 3-level price attribute
						// and a 4-level attribute give 3 * 5 = 15 rows.
						foreach (int veryolder in vm.ParticipatingAttributeIndices.Except(new int[] { vm.PriceAttributeIdx }))
						{
							expectednumrows *= (this.attinfo.GetAttributeLevelCount(veryolder) + 1);
						}

						if (vm.ConditionalPriceRows.Count() != expectednumrows)
						{
							ErrorText = "The conditional price table does not have the correct number of rows.";
							return false;
						}
						else
						{
							hasallrows = true;
						}
					}

					int attlevelcount = this.attinfo.GetAttributeLevelCount(vm.PriceAttributeIdx);
					int rowsatprevioussets = 0;

					// Process each set
					for (int rowstart = 0; rowstart < vm.ConditionalPriceRows.Count(); rowstart = rowstart + attlevelcount)
					{
						// Get the set
						var set = vm.ConditionalPriceRows.Skip(rowstart).Take(attlevelcount).ToList();

						// Look for the 'Not Visited' tag
						bool nanexists = false;
						foreach (BindableDynamicDictionary dict in set)
						{
							foreach (string key in dict.GetDynamicMemberNames())
							{
								// Value, Displayed Text and Selected are data columns. Any other
								// key is an attribute-level column, and an 'N/A' there marks a
								// missing-level block.
								if (!key.Equals("Value") && !key.Equals("Displayed Text") && !key.Equals("Selected") && dict[key] != null && dict[key].ToString() == "N/A")
								{
									nanexists = true;
									break;
								}
							}

							if (nanexists)
							{
								break;
							}
						}

						// If this set holds missing values and all rows are defined, it is
						//  skipped unless the Missing Values boolean is true, and then only
						//  when both Value and Displayed Text are all blank
						if (nanexists && hasallrows)
						{
							if (!usemissing)
							{
								continue;
							}

							// A bunch of objects in a list
							bool allvaluesnull = set.All(v => !v.ContainsKey("Value") || string.IsNullOrWhiteSpace(v["Value"] as string));
							bool alldisplayednull = set.All(v => !v.ContainsKey("Displayed Text") || string.IsNullOrWhiteSpace(v["Displayed Text"] as string));

							// Value and Displayed text both all blank
							if (allvaluesnull && alldisplayednull)
							{
								continue;
							}
						}

						// Ascending, descending, or blank
						if (!this.ValuesDescendingOrAscendingOrBlank(set.Select(v => v["Value"] == null ? "" : v["Value"].ToString())))
						{
							ErrorText = string.Format("Table '{0}' must have ascending, descending, or all blank values in the Value column for rows {1}-{2}.",
								vm.PricingTableName, rowsatprevioussets + 1, rowsatprevioussets + attlevelcount);
							return false;
						}

						// Formatted text must be specified and unique if values are blank
						if (set.Any(v => !string.IsNullOrWhiteSpace(v["Displayed Text"] as string)))
						{
							if (!this.DisplayedTextUnique(set.Select<BindableDynamicDictionary, string>(v => v["Value"] as string)))
							{
								ErrorText = string.Format("Table '{0}' must have unique values in the Value column when Displayed Text has been specified for rows {1}-{2}.",
									vm.PricingTableName, rowsatprevioussets + 1, rowsatprevioussets + attlevelcount);
								return false;
							}
						}

						// Value must be specified and unique if formatted text is blank
						if (set.Any(v => !string.IsNullOrWhiteSpace(v["Value"] as string)))
						{
							if (!this.DisplayedTextUnique(set.Select<BindableDynamicDictionary, string>(v => v["Displayed Text"] as string)))
							{
								ErrorText = string.Format("Table '{0}' must have unique values in the Displayed Text column when values have been specified for rows {1}-{2}.",
									vm.PricingTableName, rowsatprevioussets + 1, rowsatprevioussets + attlevelcount);
								return false;
							}
						}

						// Adjust rows at previous sets
						rowsatprevioussets += attlevelcount;
					}

					if (usemissing && hasallrows)
					{
						// Step to the first row of each block
						for (int index = 0; index < vm.ConditionalPriceRows.Count(); index += attlevelcount)
						{
							var par = vm.ConditionalPriceRows.Skip(index).Take(1);

							// Formatted text must be specified and unique if values are blank
							if (par.Any(v => !string.IsNullOrWhiteSpace(v["Displayed Text"] as string)))
							{
								if (!this.DisplayedTextUnique(par.Select<BindableDynamicDictionary, string>(v => v["Value"] as string)))
								{
									ErrorText = string.Format("Table '{0}' must have unique values in the Value column when Displayed Text has been specified for row {1}.",
										vm.PricingTableName, index + 1);
									return false;
								}
							}

							// Value must be specified and unique if formatted text is blank
							if (par.Any(v => !string.IsNullOrWhiteSpace(v["Value"] as string)))
							{
								if (!this.DisplayedTextUnique(par.Select<BindableDynamicDictionary, string>(v => v["Displayed Text"] as string)))
								{
									ErrorText = string.Format("Table '{0}' must have unique values in the Displayed Text column when values have been specified for row {1}.",
										vm.PricingTableName, index + 1);
									return false;
								}
							}
						}
					}
				}
			}

			// Verify no circular dependencies
			return VerifyNoCircular();
		}

		/// <summary>
		/// Search for unique values
		/// </summary>
		/// <param name="values">the list of values</param>
		/// <returns>true - if they alll unique and non-blank</returns>
		private bool DisplayedTextUnique(IEnumerable<string> values)
		{
			// Put this case at the top
			if (values.Any(v => String.IsNullOrWhiteSpace(v)))
			{
				return false;
			}

			// If it is unique, we will have the same # of distinct values as the count of the original list
			return values.Distinct().Count() == values.Count();
		}

		/// <summary>
		/// See if the values are descending, ascending, or all blank
		/// </summary>
		/// <param name="values">the list of values</param>
		/// <returns>true - if they are ascending, descending, or all blank</returns>
		private bool ValuesDescendingOrAscendingOrBlank(IEnumerable<string> values)
		{
			// Put this case at the top
			if (values.All(string.IsNullOrEmpty))
			{
				return true;
			}

			// Check the ascending property
			bool isincreasing = true;
			// Both passes need strict monotonic order, so equal neighbours fail both. For example,
			// 1, 2, 2 is neither ascending nor descending.
			double prev = Double.MinValue;

			foreach (string val in values)
			{
				double floatval;
				// Parsing uses the app's current culture, not Locale, so the decimal separator
				// follows the app settings.
				if (!Double.TryParse(val, NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out floatval))
				{
					return false;
				}

				if (floatval > prev)
				{
					prev = floatval;
				}
				else
				{
					// This one is decreasing, either it is descending already or it is non-monotonic
					isincreasing = false;
					break;
				}
			}
			
			// Outta here because ascending is allowed
			if (isincreasing)
			{
				return true;
			}

			// Check the descending property
			bool isdecreasing = true;
			prev = Double.MaxValue;

			foreach (string val in values)
			{
				double floatval;
				if (!Double.TryParse(val, NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out floatval))
				{
					return false;
				}

				if (floatval < prev)
				{
					prev = floatval;
				}
				else
				{
					// This one is increasing, either it is ascending already or it is non-monotonic
					isdecreasing = false;
					break;
				}
			}

			return isdecreasing;
		}

		// Let's make sure this doesn't have any circular dependencies
		private bool VerifyNoCircular()
		{
			// Each included table starts its own walk with a fresh set, so every table is a root
			// once.
			for (int i = 0; i < PricingTables.Count; i++)
			{
				ConditionalPricingTableViewModel priceatt = PricingTables[i];
				if (priceatt.IsIncluded)
				{
					// Empty set
					HashSet<int> usedatts = new HashSet<int>();

					// Run it 
					bool circularfree = VerifyNoCircularRecursive(priceatt.PriceAttributeIdx, priceatt, usedatts);
					if (!circularfree)
					{
						this.ErrorText = string.Format("Circular on '{0}'.", priceatt.PricingTableName);
						return false;
					}
				}
			}

			return true;
		}

		private bool VerifyNoCircularRecursive(int idx, ConditionalPricingTableViewModel vm, HashSet<int> usedatts)
		{
			// Check the attribute at this node, if it has already been checked, we are circular, outta here
			if (!usedatts.Add(idx))
			{
				return false;
			}

			// Recurse on all children attributes if they are the price attribute of another included, participating table
			foreach (int att in vm.ParticipatingAttributeIndices)
			{
				// Each branch gets a copy of the set, so sibling branches that reach the same
				// attribute do not count as a cycle. Only repeats along one path do. The att !=
				// idx test keeps a table's own price attribute among its participants from
				// counting as a cycle.
				if (att != idx && this.PricingTables.Where(x => x.IsIncluded && x.PriceAttributeIdx == att).Any(x => !VerifyNoCircularRecursive(att, x, new HashSet<int>(usedatts))))
				{
					return false;
				}
			}

			return true;
		}

		#endregion Save all data code

		#region Cancel window code

		public BasicCommand CloseWindowCancelCommand { get; private set; }

		private void CloseWindowCancel(object parameter)
		{
			this.IsDirty = false;

			Window w = parameter as Window;
			if (w != null)
			{
				w.Close();
			}
		}

		#endregion Cancel window code

		#region Transform from view model to model

		// Update the model from the view model -- need to know if we are updating external or local
		internal void FromViewModel(IConditionalPriceInfo externalcpinfo, IConditionalPriceInfo localcpinfo)
		{
			// We HAVE to get empty before we can add new values
			if (externalcpinfo != null)
			{
				// Tables are removed from the end so that the remaining indices stay valid while
				// the loop runs.
				while (externalcpinfo.Count > 0)
				{
					externalcpinfo.RemoveTable(externalcpinfo.Count - 1);
				}
			}

			// localcpinfo must not be null. Only externalcpinfo is null-checked.
			while (localcpinfo.Count > 0)
			{
				localcpinfo.RemoveTable(localcpinfo.Count - 1);
			}

			// Separate counters track each table's position in its own target, because AddTable
			// appends and SetTableEnabled and SetMissingsIncluded address tables by index.
			int externalcount = 0;
			int localcount = 0;

			// Add a conditional price table for each view model in the list
			foreach (ConditionalPricingTableViewModel vm in this.PricingTables)
			{
				// Tables loaded from external data go back to externalcpinfo. That must be
				// non-null whenever such a table exists, because only the clearing step above
				// checks it for null. New tables are added without ExternalReadOnly being set
				// here, so they go to local data.
				if (vm.ExternalReadOnly)
				{
					// Add the table
					externalcpinfo.AddTable(vm.PriceAttributeIdx, vm.ParticipatingAttributeIndices, vm.GetTuples(), vm.GetValues(), vm.GetLabels());

					// Set it's enabled state
					externalcpinfo.SetTableEnabled(externalcount, vm.IsIncluded);

					// Set the flag on whether we use missing values or not
					externalcpinfo.SetMissingsIncluded(externalcount, vm.UseMissingLevels);

					externalcount++;
				}
				else
				{
					// Add the table
					localcpinfo.AddTable(vm.PriceAttributeIdx, vm.ParticipatingAttributeIndices, vm.GetTuples(), vm.GetValues(), vm.GetLabels());

					// Set it's enabled state
					localcpinfo.SetTableEnabled(localcount, vm.IsIncluded);

					// Set the flag on whether we use missing values or not
					localcpinfo.SetMissingsIncluded(localcount, vm.UseMissingLevels);

					localcount++;
				}
			}
		}

		#endregion Transform from view model to model
	}
}
