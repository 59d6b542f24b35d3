/*
 * A view model for one pricing table shown as a grid. Each row is a BindableDynamicDictionary
 * keyed by the participating attribute labels, a value column key and a "Selected" flag. CreateNew
 * fills a row for each level combination with empty values. FromModel rebuilds rows from a stored
 * table's tuples and values. CreateBasePrice lists one price attribute's levels with their level
 * values. In the first two, edits to the cost or price column mark the table dirty, and that flag
 * is ORed into the owning PricingInfoViewModel.
 */
using System;
using System.Linq;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;
using Analysis = BRASATEC.Analysis.Simulation;
using BRASATEC.Data.Conjoint;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	internal class PricingInfoTableViewModel : ViewModelBase
	{
		/// <summary>
		/// Cost and IncrementalPrice take the data enum's values, so casts between the two enums
		/// line up; BasePrice exists only at view-model level.
		/// </summary>
		public enum PricingTableVMType
		{
			Cost = (int)PricingTableType.Cost,
			IncrementalPrice = (int)PricingTableType.IncrementalPrice,
			BasePrice = 0xA
		}

		/// <summary>
		/// These keys name the value column in each row dictionary, and the dirty handlers match on
		/// the cost and price keys.
		/// </summary>
		public const string DefaultCostColumnKey = "COST@INTERNAL";
		public const string DefaultPriceColumnKey = "PRICE@INTERNAL";
		public const string DefaultBasePriceColumnKey = "BASEPRICE@INTERNAL";

		string label = string.Empty;
		PricingInfoViewModel pricinginfovm;
		IAttributeInfo attinfo;
		PricingTableVMType type;
		int[] participatingattributes;
		DynamicDictionaryCollection tuplerows;
		/// <summary>
		/// -1 means there is no price attribute, and CreateNew treats -1 as a Cost table.
		/// </summary>
		int priceattribute = -1;
		bool isdirty;

		private PricingInfoTableViewModel(PricingInfoViewModel pricinginfovm, IAttributeInfo attinfo)
		{
			this.pricinginfovm = pricinginfovm;
			this.attinfo = attinfo;
		}

		/// <summary>
		/// Any priceattribute other than -1 makes the table IncrementalPrice; ToArray gives the
		/// view model its own array rather than the caller's.
		/// </summary>
		public static PricingInfoTableViewModel CreateNew(PricingInfoViewModel pricinginfovm, IAttributeInfo attinfo, string label, int priceattribute, int[] participatingattindices)
		{
			PricingInfoTableViewModel vm = new PricingInfoTableViewModel(pricinginfovm, attinfo)
			{
				Label = label,
				Type = (priceattribute == -1 ? PricingTableVMType.Cost : PricingTableVMType.IncrementalPrice),
				PriceAttribute = priceattribute,
				ParticipatingAttributes = participatingattindices.ToArray(),
			};

			int n = vm.ParticipatingAttributes.Count();
			string[] ts = vm.ParticipatingAttributes.Select(a => attinfo.GetAttributeLabel(a)).ToArray();
			// This template defines the columns; it is handed to DynamicDictionaryCollection, and
			// each row starts from dict.EmptyCopy().
			BindableDynamicDictionary dict = new BindableDynamicDictionary();
			foreach (string t in ts)
				dict[t] = string.Empty;
			string k = (vm.Type == PricingTableVMType.Cost ? DefaultCostColumnKey : DefaultPriceColumnKey);
			dict[k] = string.Empty;
			vm.TupleRows = new DynamicDictionaryCollection(dict);

			// Only value-column edits that change the value mark the table dirty; edits to
			// attribute columns and to Selected do not.
			vm.TupleRows.DictionaryValueChanged += (sender, e) =>
			{
				if (e.Key == DefaultCostColumnKey || e.Key == DefaultPriceColumnKey)
				{
					if (e.OldValue != e.NewValue)
						vm.IsDirty = true;
				}
			};

			// tuple[i] is a level label for the i-th participating attribute, matching ts[i]; for
			// example, ts {"Color","Size"} with tuple {"Red","Large"} gives Color=Red and
			// Size=Large.
			foreach (string[] tuple in CombinationEnumerator<string>.Create(vm.ParticipatingAttributes.Select(
								a => attinfo.GetAttributeLevelLabels(a).ToArray()).ToArray()).GetCombinations())
			{
				BindableDynamicDictionary newdict = dict.EmptyCopy();
				for (int i = 0; i < n; i++)
					newdict[ts[i]] = tuple[i];
				newdict[k] = string.Empty;
				newdict["Selected"] = false;
				vm.TupleRows.Add(newdict);
			}

			// Because of |=, a table becoming clean never clears the parent's dirty flag.
			vm.IsDirtyChanged += (sender, e) => pricinginfovm.IsDirty |= e.IsDirty;

			return vm;
		}

		public static PricingInfoTableViewModel FromModel(IPricingTable table, PricingInfoViewModel pricinginfovm, IAttributeInfo attinfo)
		{
			PricingInfoTableViewModel vm = new PricingInfoTableViewModel(pricinginfovm, attinfo)
			{
				Label = table.Label
			};
			// Only Cost and IncrementalPrice set Type; any other table type leaves Type unchanged.
			switch (table.Type)
			{
				case PricingTableType.Cost:
					vm.Type = PricingTableVMType.Cost; break;
				case PricingTableType.IncrementalPrice:
					vm.Type = PricingTableVMType.IncrementalPrice; break;
			}
			vm.PriceAttribute = table.PriceAttribute;
			vm.ParticipatingAttributes = table.ParticipatingAttributes.Copy();

			string[] ts = vm.ParticipatingAttributes.Select(a => attinfo.GetAttributeLabel(a)).ToArray();
			BindableDynamicDictionary dict = new BindableDynamicDictionary();
			foreach (string t in ts)
				dict[t] = string.Empty;
			string k = (vm.Type == PricingTableVMType.Cost ? DefaultCostColumnKey : DefaultPriceColumnKey);
			dict[k] = string.Empty;
			vm.TupleRows = new DynamicDictionaryCollection(dict);
			vm.TupleRows.DictionaryValueChanged += (sender, e) =>
			{
				if (e.Key == DefaultCostColumnKey || e.Key == DefaultPriceColumnKey)
				{
					if (e.OldValue != e.NewValue)
						vm.IsDirty = true;
				}
			};

			// Stored tuple entries are 1-based level numbers, hence the -1: the tuple {2,1} maps
			// to the second level of the first attribute and the first level of the second.
			for (int i = 0; i < table.TupleCount; i++)
			{
				int[] tuple = table.GetTuple(i);
				BindableDynamicDictionary newdict = dict.EmptyCopy();
				for (int j = 0; j < tuple.Length; j++)
					newdict[attinfo.GetAttributeLabel(vm.ParticipatingAttributes[j])] = attinfo.GetAttributeLevelLabel(vm.ParticipatingAttributes[j], tuple[j] - 1);
				newdict[k] = table.GetValue(tuple);
				newdict["Selected"] = false;
				vm.TupleRows.Add(newdict);
			}
			vm.IsDirtyChanged += (sender, e) => pricinginfovm.IsDirty |= e.IsDirty;
			return vm;
		}
		/// <summary>
		/// A base price table has no value-change or dirty handlers, so edits to it never mark
		/// anything dirty. Its levels are indexed from 0, and there is one row per level.
		/// </summary>
		internal static PricingInfoTableViewModel CreateBasePrice(PricingInfoViewModel pricinginfovm, IAttributeInfo attinfo, int att)
		{
			PricingInfoTableViewModel vm = new PricingInfoTableViewModel(pricinginfovm, attinfo);
			string attlabel = attinfo.GetAttributeLabel(att);
			vm.Label = attlabel + " [Base]";
			vm.Type = PricingTableVMType.BasePrice;
			vm.PriceAttribute = att;
			vm.ParticipatingAttributes = new int[] { att };
			BindableDynamicDictionary dict = new BindableDynamicDictionary();
			dict[attlabel] = string.Empty;
			dict[DefaultBasePriceColumnKey] = string.Empty;
			vm.TupleRows = new DynamicDictionaryCollection(dict);
			for (int i = 0; i < attinfo.GetAttributeLevelCount(att); i++)
			{
				BindableDynamicDictionary newdict = dict.EmptyCopy();
				newdict[attlabel] = attinfo.GetAttributeLevelLabel(att, i);
				newdict[DefaultBasePriceColumnKey] = attinfo.GetAttributeLevelValue(att, i, false).ToString();
				newdict["Selected"] = false;
				vm.TupleRows.Add(newdict);
			}
			return vm;
		}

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

		/// <summary>
		/// The CostTextVisibility notification is raised here because that property is derived from
		/// Type.
		/// </summary>
		public PricingTableVMType Type
		{
			get { return type; }
			set
			{
				type = value;
				RaisePropertyChanged("Type");
				RaisePropertyChanged("CostTextVisibility");
			}
		}

		public Visibility CostTextVisibility => Type == PricingTableVMType.Cost ? Visibility.Visible : Visibility.Collapsed;

		public Visibility PriceTextVisibility => Type == PricingTableVMType.IncrementalPrice ? Visibility.Visible : Visibility.Collapsed;

		public int[] ParticipatingAttributes
		{
			get { return participatingattributes; }
			set
			{
				participatingattributes = value;
				RaisePropertyChanged("ParticipatingAttributes");
			}
		}
		/// <summary>
		/// Returns 0 before any attributes are assigned instead of throwing.
		/// </summary>
		public int AttributeCount => participatingattributes == null ? 0 : participatingattributes.Count();

		public int PriceAttribute
		{
			get { return priceattribute; }
			set
			{
				priceattribute = value;
				RaisePropertyChanged("PriceAttribute");
			}
		}

		/// <summary>
		/// This is empty for cost tables, which have a PriceAttribute of -1.
		/// </summary>
		public string PriceAttributeLabel => PriceAttribute == -1 ? string.Empty : attinfo.GetAttributeLabel(PriceAttribute);

		public DynamicDictionaryCollection TupleRows
		{
			get { return tuplerows; }
			set
			{
				tuplerows = value;
				RaisePropertyChanged("TupleRows");
			}
		}

		public event DirtyEventHandler IsDirtyChanged;
		/// <summary>
		/// Every assignment raises both notifications, even when the value does not change.
		/// </summary>
		public bool IsDirty
		{
			get { return isdirty; }
			internal set
			{
				isdirty = value;
				RaisePropertyChanged("IsDirty");
				IsDirtyChanged?.Invoke(this, isdirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
			}
		}
	}
}
