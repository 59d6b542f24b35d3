/*
 * Builds the series for a break-even chart. BreakEvenDataInfo binds item properties to units,
 * fixed cost, variable cost, revenue and marginal profit, reads every item into a BreakEvenItem,
 * and derives straight lines from per-field minima and maxima. The crossings of those lines give
 * the break-even point and three shaded triangles. Evaluate then emits three ScatterPolygon areas,
 * four ScatterLine series over the items, and one break-even guide line. Where a series draws on
 * bound source columns, it records them as GenerationInput hints.
 */
namespace Synetors.Controls.Charts.DataAdapters.Rules
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using Synetors.Analytics;
	using Synetors.Controls.Charts;

	/// <summary>
	/// "Calculates the area, and contour lines for a break-even chart that has 
	/// Break Even, Revenue, Total Cost, Fixed Cost, Variable Cost, and Marginal Cost"
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class BreakEvenDataRule : PriorityDataRule
	{
		/// <summary>
		/// Boost this rule's priority above the generic series rule.
		/// </summary>
		public BreakEvenDataRule()
		{
			Priority = 100;
		}

		/// <summary>
		/// Evaluates the break even rule
		/// </summary>
		/// <param name="context"></param>
		public override void Evaluate(DataSeriesAdapterRunContext context)
		{
			// GetDataInfo returns null when there are no items or a required binding is missing;
			// the ScatterType check also drops a result that was never marked BreakEven.
			var breakEven = GetDataInfo(context);
			if(breakEven == null || breakEven.ScatterType == ScatterType.Unknown)
			{
				return;
			}
			AddDataSeries(context, breakEven);
		}

		private void AddDataSeries(DataSeriesAdapterRunContext context, BreakEvenDataInfo data)
		{
			// Each title is looked up by key, with the English text passed as the default.
			var titleProftArea = context.Localize("BreakEvenTitle_ProfitArea", "Profit Area");
			var titleLossArea = context.Localize("BreakEvenTitle_LossArea", "Loss Area");
			var titleSafetyMargin = context.Localize("BreakEvenTitle_SafetyMargin", "Safety Margin");
			var titleSalesRevenue = context.Localize("BreakEvenTitle_SalesRevenue", "Sales Revenue");
			var titleTotalCost = context.Localize("BreakEvenTitle_TotalCost", "Total Cost");
			var titleFixedCost = context.Localize("BreakEvenTitle_FixedCost", "Fixed Cost");
			var titleVariableCost = context.Localize("BreakEvenTitle_VariableCost", "Variable Cost");
			var titleMarginalProfit = context.Localize("BreakEvenTitle_MarginalProfit", "Marginal Profit");
			var titleBreakEven = context.Localize("BreakEvenTitle_BreakEven", "Break Even");

			// This path prefixes every GenerationInput hint added by MarkUsedSourcePath.
			var currentPath = context.GetCurrentPath();

			var revenueArea = new DataSeries();
			// ToPointList wraps the polygons in a single BreakEvenPoints item, so the "Points"
			// SeriesShape hint resolves against that item's Points property.
			revenueArea.Data = ToPointList(data.PositiveRevenuePoints);
			revenueArea.DataPath = "PositiveRevenuePoints";
			revenueArea.AddMemberPathHint("Points", DataSeriesIntent.SeriesShape);
			revenueArea.SuggestedSeries = DataSeriesType.ScatterPolygon;
			revenueArea.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			revenueArea.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			revenueArea.SuggestedMarker = DataSeriesMarker.None;
			revenueArea.Title = titleProftArea;
			context.AddDataSeries(revenueArea, this);

			var revenueArea2 = new DataSeries();
			revenueArea2.Data = ToPointList(data.NegativeRevenuePoints);
			revenueArea2.DataPath = "NegativeRevenuePoints";
			revenueArea2.AddMemberPathHint("Points", DataSeriesIntent.SeriesShape);
			revenueArea2.SuggestedSeries = DataSeriesType.ScatterPolygon;
			revenueArea2.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			revenueArea2.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			revenueArea2.SuggestedMarker = DataSeriesMarker.None;
			revenueArea2.Title = titleLossArea;
			context.AddDataSeries(revenueArea2, this);
			
			var profitArea = new DataSeries();
			profitArea.Data = ToPointList(data.ProfitPoints);
			profitArea.DataPath = "ProfitPoints";
			profitArea.AddMemberPathHint("Points", DataSeriesIntent.SeriesShape);
			profitArea.SuggestedSeries = DataSeriesType.ScatterPolygon;
			profitArea.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			profitArea.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			profitArea.SuggestedMarker = DataSeriesMarker.None;
			profitArea.Title = titleSafetyMargin;
			context.AddDataSeries(profitArea, this);


			//SalesRevenue
			var salesRevenue = new DataSeries();
			// The line series all share ActualItems and differ only in the Y member hint; the hint
			// paths are the ClientName names on BreakEvenItem, with "Units" always on X.
			salesRevenue.Data = data.ActualItems;
			salesRevenue.DataPath = "SalesRevenue";
			salesRevenue.AddMemberPathHint("SalesRevenue", DataSeriesIntent.SeriesY);
			salesRevenue.AddMemberPathHint("Units", DataSeriesIntent.SeriesX);
			salesRevenue.SuggestedSeries = DataSeriesType.ScatterLine;
			salesRevenue.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			salesRevenue.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			salesRevenue.SuggestedMarker = DataSeriesMarker.None;
			salesRevenue.Title = titleSalesRevenue;
			context.AddDataSeries(salesRevenue, this);
			MarkUsedSourcePath(salesRevenue, context, data.BindingRevenue, currentPath);

			//TotalCost
			var totalCost = new DataSeries();
			totalCost.Data = data.ActualItems;
			totalCost.DataPath = "TotalCost";
			totalCost.AddMemberPathHint("TotalCost", DataSeriesIntent.SeriesY);
			totalCost.AddMemberPathHint("Units", DataSeriesIntent.SeriesX);
			totalCost.SuggestedSeries = DataSeriesType.ScatterLine;
			totalCost.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			totalCost.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			totalCost.SuggestedMarker = DataSeriesMarker.None;
			totalCost.Title = titleTotalCost;
			context.AddDataSeries(totalCost, this);
			//no need to link since we will compute total value

			//FixedCost
			var fixedCost = new DataSeries();
			fixedCost.Data = data.ActualItems;
			fixedCost.DataPath = "FixedCost";
			fixedCost.AddMemberPathHint("FixedCost", DataSeriesIntent.SeriesY);
			fixedCost.AddMemberPathHint("Units", DataSeriesIntent.SeriesX);
			fixedCost.SuggestedSeries = DataSeriesType.ScatterLine;
			fixedCost.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			fixedCost.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			fixedCost.SuggestedMarker = DataSeriesMarker.None;
			fixedCost.Title = titleFixedCost;
			context.AddDataSeries(fixedCost, this);
			MarkUsedSourcePath(fixedCost, context, data.BindingFixedCost, currentPath);
			
			//VariableCost
			var variableCost = new DataSeries();
			variableCost.Data = data.ActualItems;
			variableCost.DataPath = "VariableCost";
			variableCost.AddMemberPathHint("VariableCost", DataSeriesIntent.SeriesY);
			variableCost.AddMemberPathHint("Units", DataSeriesIntent.SeriesX);
			variableCost.SuggestedSeries = DataSeriesType.ScatterLine;
			variableCost.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			variableCost.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			variableCost.SuggestedMarker = DataSeriesMarker.None;
			variableCost.Title = titleVariableCost;
			context.AddDataSeries(variableCost, this);
			MarkUsedSourcePath(variableCost, context, data.BindingVariableCost, currentPath);

			//MarginalProfit
			var marginalProfit = new DataSeries();
			marginalProfit.Data = data.ActualItems;
			marginalProfit.DataPath = "MarginalProfit";
			marginalProfit.AddMemberPathHint("MarginalProfit", DataSeriesIntent.SeriesY);
			marginalProfit.AddMemberPathHint("Units", DataSeriesIntent.SeriesX);
			marginalProfit.SuggestedSeries = DataSeriesType.ScatterLine;
			marginalProfit.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			marginalProfit.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			marginalProfit.SuggestedMarker = DataSeriesMarker.None;
			marginalProfit.Title = titleMarginalProfit;
			context.AddDataSeries(marginalProfit, this);
			// Marginal profit is an optional binding, and its source path is recorded on the
			// profitArea polygon series.
			if (data.BindingMarginalProfit.HasPath())
			{
				MarkUsedSourcePath(profitArea, context, data.BindingMarginalProfit, currentPath);
			}
			
			var breakEven = new DataSeries();
			// BreakEvenLines holds three points read through SalesRevenue as Y and Units as X, so
			// the series draws a horizontal line from the left edge to the break-even point and
			// then a vertical line down to zero.
			breakEven.Data = data.BreakEvenLines;
			breakEven.DataPath = "BreakEvenLines";
			breakEven.AddMemberPathHint("SalesRevenue", DataSeriesIntent.SeriesY);
			breakEven.AddMemberPathHint("Units", DataSeriesIntent.SeriesX);
			breakEven.SuggestedSeries = DataSeriesType.ScatterLine;
			breakEven.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
			breakEven.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
			breakEven.SuggestedMarker = DataSeriesMarker.None;
			breakEven.Title = titleBreakEven;
			context.AddDataSeries(breakEven, this);
			MarkUsedSourcePath(breakEven, context, data.BindingUnits, currentPath);
		}

		private List<BreakEvenPoints> ToPointList(List<List<Point>> points)
		{
			var list = new List<BreakEvenPoints>();
			var breakEvenPoints = new BreakEvenPoints { Points = points };
			list.Add(breakEvenPoints);
			return list;
		}

		/// <summary>
		/// Records which source column fed a series, e.g. a currentPath of "Rows" and a binding
		/// path of "Revenue" give a GenerationInput hint of "Rows.Revenue". Callers pass only
		/// bindings with a path, since an empty path would leave a trailing dot.
		/// </summary>
		private void MarkUsedSourcePath(DataSeries dataSeries, DataSeriesAdapterRunContext context, DataSeriesMemberPathHint hint, string originalPath)
		{
			DataSeriesMemberPathHint newHint = new DataSeriesMemberPathHint();
			newHint.Intent = DataSeriesIntent.GenerationInput;
			newHint.Path = originalPath + "." + hint.Path;
			dataSeries.AddMemberPathHint(newHint);
		}

		/// <summary>
		/// Returns null for zero items or when units, revenue, fixed cost or variable cost cannot
		/// be bound; BindingTotalCost is matched but not required. Values are converted with
		/// double.Parse on their string form, so a non-numeric value throws FormatException.
		/// </summary>
		internal BreakEvenDataInfo GetDataInfo(DataSeriesAdapterRunContext context)
		{
			var data = new BreakEvenDataInfo(context);
			if (data.ItemsTotal == 0)
			{
				return null;
			}

			for (var i = 0; i < data.ItemsTotal; i++)
			{
				if(i == 0)
				{
					// Property names are matched once, on the first item, and the resulting
					// bindings are reused for every later row.
					var stringProps = ToList(data.Analyzer.GetAllStringProperties());
					var floatProps = ToList(data.Analyzer.GetAllNumericProperties());
					data.UpdateNumericProps(floatProps);
					data.UpdateStringProps(stringProps);

					if (!data.BindingUnits.HasPath() || !data.BindingRevenue.HasPath() || !data.BindingFixedCost.HasPath() || !data.BindingVariableCost.HasPath())
					{
						return null;
					}
				}

				var item = data.Provider.GetItemAtIndex(i);
				var interval = new BreakEvenItem();
				interval.FixedCost = double.Parse(data.Provider.GetItemValue(item, data.BindingFixedCost.Path).ToString());
				interval.VariableCost = double.Parse(data.Provider.GetItemValue(item, data.BindingVariableCost.Path).ToString());
				interval.Units = double.Parse(data.Provider.GetItemValue(item, data.BindingUnits.Path).ToString());
				interval.SalesRevenue = double.Parse(data.Provider.GetItemValue(item, data.BindingRevenue.Path).ToString());

				// When marginal profit is unbound or reads as NaN or infinity, revenue minus
				// variable cost is used instead, e.g. 2000 − 500 = 1500.
				var marginalProfit = double.NaN;
				if(data.BindingMarginalProfit.HasPath())
				{
					marginalProfit = double.Parse(data.Provider.GetItemValue(item, data.BindingMarginalProfit.Path).ToString());
				}
				if(double.IsNaN(marginalProfit) || double.IsInfinity(marginalProfit))
				{
					interval.MarginalProfit = interval.SalesRevenue - interval.VariableCost;
				}
				else
				{
					interval.MarginalProfit = marginalProfit;
				}
				data.OrginalItems.Add(interval);
			}

			// Points are generated only after all rows are read, because the lines span the minima
			// and maxima over every row.
			data.GeneratePoints();
			data.ScatterType = ScatterType.BreakEven;

			return data;
		}

	}

	/// <summary>
	/// A single container for polygon point lists, exposed to the client under "Points" so it
	/// matches the SeriesShape hint.
	/// </summary>
	[DontObfuscate]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class BreakEvenPoints
	{
		[ClientName("Points")]
		public List<List<Point>> Points { get; set; }
	}

	/// <summary>
	/// One row of break-even data; the ClientName names are the member paths used by the series
	/// hints. TotalCost and ActualProfit are computed on read, e.g. fixed 1000 and variable 500
	/// give TotalCost 1500 and, with revenue 2000, ActualProfit 500.
	/// </summary>
	[DontObfuscate]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class BreakEvenItem
	{
		[ClientName("FixedCost")]
		public double FixedCost { get; set; }

		[ClientName("VariableCost")]
		public double VariableCost { get; set; }
		[ClientName("SalesRevenue")]
		public double SalesRevenue { get; set; }
		[ClientName("MarginalProfit")]
		public double MarginalProfit { get; set; }
		[ClientName("Units")]
		public double Units { get; set; }
		[ClientName("Ratio")]
		public double Ratio { get; set; }
		[ClientName("ActualProfit")]
		public double ActualProfit
		{
			get
			{
				return SalesRevenue - VariableCost - FixedCost;
			}
		}

		[ClientName("TotalCost")]
		public double TotalCost
		{
			get
			{
				return FixedCost + VariableCost;
			}
		}
	}

	/// <summary>
	/// Holds the bindings, the rows read from the source, and the derived lines and polygons that
	/// Evaluate turns into series.
	/// </summary>
	internal class BreakEvenDataInfo : ScatterDataInfo
	{
		public BreakEvenDataInfo(DataSeriesAdapterRunContext context)
			: base(context)
		{
			ActualItems = new List<BreakEvenItem>();
			OrginalItems = new List<BreakEvenItem>();
			BreakEvenLines = new List<BreakEvenItem>();

			// Each binding starts with only its intent; UpdateNumericProps fills in paths, and
			// HasPath stays false for a binding whose name was never matched.
			BindingUnits = new DataSeriesMemberPathHint { Intent = DataSeriesIntent.SalesUnit };
			BindingFixedCost = new DataSeriesMemberPathHint { Intent = DataSeriesIntent.SalesFixedCost };
			BindingVariableCost = new DataSeriesMemberPathHint { Intent = DataSeriesIntent.SalesVariableCost };
			BindingTotalCost = new DataSeriesMemberPathHint { Intent = DataSeriesIntent.SalesTotalCost };
			BindingRevenue = new DataSeriesMemberPathHint { Intent = DataSeriesIntent.SalesRevenue };
			BindingMarginalProfit = new DataSeriesMemberPathHint { Intent = DataSeriesIntent.SalesMarginalProfit };
		}

		public List<BreakEvenItem> ActualItems { get; set; }

		public List<BreakEvenItem> BreakEvenLines { get; set; }

		public List<BreakEvenItem> OrginalItems { get; set; }

		/// <summary>
		/// Min and Max hold each field's extreme taken separately, so they need not correspond to
		/// any real row.
		/// </summary>
		public BreakEvenItem Min { get; set; }

		public BreakEvenItem Max { get; set; }

		public List<List<Point>> ProfitPoints { get; set; }

		public List<List<Point>> NegativeRevenuePoints { get; set; }
		public List<List<Point>> PositiveRevenuePoints { get; set; }

		public DataSeriesMemberPathHint BindingFixedCost { get; set; }

		public DataSeriesMemberPathHint BindingVariableCost { get; set; }

		public DataSeriesMemberPathHint BindingTotalCost { get; set; }

		public DataSeriesMemberPathHint BindingRevenue { get; set; }

		public DataSeriesMemberPathHint BindingMarginalProfit { get; set; }

		public DataSeriesMemberPathHint BindingUnits { get; set; }

		/// <summary>
		/// Rebuilds ActualItems from OrginalItems on every call, then derives the lines, the
		/// break-even guide and the three polygons.
		/// </summary>
		public void GeneratePoints()
		{
			BreakEvenLines.Clear();


			ActualItems.Clear();
			ActualItems.AddRange(OrginalItems);
			// A single row cannot span a line, so a zero row is added at Units 0 that keeps the
			// same fixed cost; each line then runs from 0 units to the real row.
			if (ActualItems.Count == 1)
			{
				var interval = new BreakEvenItem();
				interval.FixedCost = OrginalItems[0].FixedCost;
				interval.VariableCost = 0;
				interval.MarginalProfit = 0;
				interval.SalesRevenue = 0;
				interval.Units = 0;
				ActualItems.Add(interval);
			}
			// Min starts at MaxValue and Max at MinValue, so the first item replaces both.
			Min = new BreakEvenItem
			{
				MarginalProfit = double.MaxValue,
				VariableCost = double.MaxValue,
				FixedCost = double.MaxValue,
				SalesRevenue = double.MaxValue,
				Units = double.MaxValue,
			};

			Max = new BreakEvenItem
			{
				MarginalProfit = double.MinValue,
				VariableCost = double.MinValue,
				FixedCost = double.MinValue,
				SalesRevenue = double.MinValue,
				Units = double.MinValue
			};


			foreach (var point in ActualItems)
			{
				Min.VariableCost = Math.Min(Min.VariableCost, point.VariableCost);
				Max.VariableCost = Math.Max(Max.VariableCost, point.VariableCost);

				Min.FixedCost = Math.Min(Min.FixedCost, point.FixedCost);
				Max.FixedCost = Math.Max(Max.FixedCost, point.FixedCost);
				Min.Units = Math.Min(Min.Units, point.Units);
				Max.Units = Math.Max(Max.Units, point.Units);

				Min.MarginalProfit = Math.Min(Min.MarginalProfit, point.MarginalProfit);
				Max.MarginalProfit = Math.Max(Max.MarginalProfit, point.MarginalProfit);
				Min.SalesRevenue = Math.Min(Min.SalesRevenue, point.SalesRevenue);
				Max.SalesRevenue = Math.Max(Max.SalesRevenue, point.SalesRevenue);
			}

			// Each line runs from (Min.Units, field minimum) to (Max.Units, field maximum). For
			// one row of fixed 1000, variable 500, revenue 2000 and units 100, revenue runs
			// (0,0)–(100,2000) and total cost runs (0,1000)–(100,1500), crossing at about (66.7,
			// 1333.3). Marginal profit (0,0)–(100,1500) meets fixed cost 1000 at about (66.7,
			// 1000).
			var eq1 = new LineEquation(Min.Units, Min.MarginalProfit, Max.Units, Max.MarginalProfit);
			var eq2 = new LineEquation(Min.Units, Min.SalesRevenue, Max.Units, Max.SalesRevenue);
			var eq3 = new LineEquation(Min.Units, Min.TotalCost, Max.Units, Max.TotalCost);
			var eq4 = new LineEquation(Min.Units, Min.FixedCost, Max.Units, Max.FixedCost);

			var intersectionRevenueCost = Compute.Intersection(eq2, eq3);
			var intersectionProfitFixedCost = Compute.Intersection(eq1, eq4);

			var shift = new BreakEvenItem
			{
				FixedCost = ActualItems[0].FixedCost,
				VariableCost = intersectionRevenueCost.Y - ActualItems[0].FixedCost,
				SalesRevenue = intersectionRevenueCost.Y,
				MarginalProfit = intersectionProfitFixedCost.Y,
				Units = intersectionRevenueCost.X,
			};
			var cBreakEven = new BreakEvenItem
			{
				SalesRevenue = intersectionRevenueCost.Y,
				Units = intersectionRevenueCost.X,
			};
			var cBreakEven2 = new BreakEvenItem
			{
				SalesRevenue = intersectionProfitFixedCost.Y,
				Units = intersectionProfitFixedCost.X,
			};
			var cBreakEvenY = new BreakEvenItem
			{
				SalesRevenue = intersectionRevenueCost.Y,
				Units = Min.Units,
			};
			var cBreakEvenX = new BreakEvenItem
			{
				SalesRevenue = 0,
				Units = intersectionRevenueCost.X,
			};

			// The order Y, break-even, X matters, because the line series connects the points in
			// list order.
			BreakEvenLines.Add(cBreakEvenY);
			BreakEvenLines.Add(cBreakEven);
			BreakEvenLines.Add(cBreakEvenX);

			this.ProfitPoints = new List<List<Point>>();
			// Safety-margin triangle from the marginal profit and fixed cost crossing to both line
			// ends at Max.Units, e.g. (66.7,1000), (100,1000), (100,1500).
			ProfitPoints.Add(
				new List<Point> { 
					intersectionProfitFixedCost,
					eq4.End,
					eq1.End
				});

			this.NegativeRevenuePoints = new List<List<Point>>();
			// Loss triangle between the break-even point and the left ends of the revenue and
			// total cost lines, e.g. (66.7,1333.3), (0,0), (0,1000).
			NegativeRevenuePoints.Add(new List<Point> {
				intersectionRevenueCost,
				eq2.Start,
				eq3.Start
			});

			this.PositiveRevenuePoints = new List<List<Point>>();
			// Profit triangle between the break-even point and the right ends of the total cost
			// and revenue lines, e.g. (66.7,1333.3), (100,1500), (100,2000).
			PositiveRevenuePoints.Add(new List<Point> {
                intersectionRevenueCost,
				eq3.End,
				eq2.End
			});

		}


		/// <summary>
		/// Each binding takes the first candidate name found by ShapeChartUtils; when none is
		/// found, Update leaves the path unchanged. propFormat, when given, has its "NAME" token
		/// replaced by the matched name.
		/// </summary>
		internal override void UpdateNumericProps(List<string> propNames, string propFormat = null)
		{
			if (propNames == null || propNames.Count == 0)
			{
				return;
			}

			BindingVariableCost.Update(ShapeChartUtils.GetVariableCost(propNames).ToArray(), propFormat);
			BindingFixedCost.Update(ShapeChartUtils.GetFixedCost(propNames).ToArray(), propFormat);
			BindingTotalCost.Update(ShapeChartUtils.GetTotalCost(propNames).ToArray(), propFormat);

			BindingRevenue.Update(ShapeChartUtils.GetSalesRevenue(propNames).ToArray(), propFormat);
			BindingMarginalProfit.Update(ShapeChartUtils.GetSalesProfit(propNames).ToArray(), propFormat);
			BindingUnits.Update(ShapeChartUtils.GetSalesUnits(propNames).ToArray(), propFormat);
		}

	}

	/// <summary>
	/// Line through two points in slope-intercept form; A, B and C describe it as A·x + B·y = C,
	/// i.e. y = M·x + C. For (0,0)–(100,2000), M = 20, A = −20, B = 1 and C = 0.
	/// </summary>
	internal class LineEquation
	{
		internal LineEquation(double x1, double y1, double x2, double y2)
			: this(new Point(x1, y1), new Point(x2, y2))
		{
			return;
		}

		internal LineEquation(Point start, Point end)
		{
			Start = start;
			End = end;
			M = (End.Y - Start.Y) / (End.X - Start.X);
			A = -M;
			B = 1;
			C = Start.Y - (M * Start.X);
			// When the x values coincide, M comes from dividing by zero and is infinite or NaN,
			// and IsVertical reports that case.
			IsVertical = Math.Abs(End.X - Start.X) < 0.00001f;
		}

		public bool IsVertical { get; private set; }

		public double M { get; private set; }

		public Point Start { get; private set; }

		public Point End { get; private set; }

		public double A { get; private set; }

		public double B { get; private set; }

		public double C { get; private set; }
	}
}
