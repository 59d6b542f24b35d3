/*
 * Builds and saves a two-sheet workbook in which spreadsheet formulas recompute product shares
 * from the level numbers typed for each product. Create reads the run's attribute model and
 * respondent rows and writes the raw utilities. It then fills per-respondent total-utility and
 * share columns on the utilities sheet, whose formulas point at the product cells of the simulator
 * sheet, and averages those shares back onto the simulator sheet. Column positions fixed while
 * writing the header (utility starts, the None column, the total and share columns) are reused by
 * every later formula, so the header must be laid out first. Respondents supplies the rows for
 * both individual and aggregate runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint.ExcelSimulator;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using Synetors.Documents.Excel;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Writes a spreadsheet simulator for a utility run: the respondents' utilities (with the
    /// chosen weight and segment variables) on one sheet, and on the other the products, typed as
    /// level numbers, with their shares computed by formulas. Share of preference and randomized
    /// first choice use the logit rule (with the exponent cell when asked for), first choice
    /// gives each respondent's choice to the highest utility, purchase likelihood is the logit of
    /// each product alone, total utility is the average utility. Interaction utilities are not
    /// carried into the spreadsheet.
    /// </summary>
    internal static class ExcelSimulator
    {
        private const string UtilitiesSheet = "Utilities";
        private const string SimulatorSheet = "Simulator";
        private const int FirstProductRow = 4;

        /// <summary>
        /// maxproducts sets how many product rows there are and how many total/share column pairs
        /// each respondent gets; with zero products only the headers and raw utilities are written.
        /// </summary>
        public static void Create(string file, IConjointProject project, string exerciselabel, string utilityrun, SimulationMethod method, int maxproducts,
            List<string> segmentvariables, string weightvariable, bool includeexponent, IUserInteraction userinteraction)
        {
            var exercise = project.GetExercise(exerciselabel);
            IAttributeInfo attinfo = exercise.AttributeInfo;
            using (var run = exercise.UtilityManager.GetRun(utilityrun))
            {
                // This is an explicit cast, so a run that doesn't expose an attribute model throws
                // InvalidCastException here.
                var model = ((IUtilityAttributeModelProvider)run).GetAttributeModel();
                bool none = run.ContainsNoneParameter;
                // Listed once, so the row count can fix the ranges used by the average formulas
                // below.
                var rows = Respondents(run).ToList();

                var workbook = new Workbook();
                workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
                FormulaBuilder.SetLocale(CultureInfo.InvariantCulture);
                var simulator = workbook.Worksheets.Add(SimulatorSheet);
                var utilities = workbook.Worksheets.Add(UtilitiesSheet);

                // Utilities sheet: ID, weight, segments, then the utilities in the run's order.
                var extra = new List<string>();
                if (!string.IsNullOrEmpty(weightvariable))
                    extra.Add(weightvariable);
                extra.AddRange(segmentvariables ?? new List<string>());
                // Column 0 holds the ID and the extra columns follow it, so with a weight and two
                // segments the first utility sits in column 4; when a weight is given it is always
                // column 1, which the weighted average relies on.
                int firstutility = 1 + extra.Count;
                utilities.Rows[0].Cells[0].Value = "Respondent ID";
                for (int e = 0; e < extra.Count; e++)
                    utilities.Rows[0].Cells[1 + e].Value = extra[e];
                var starts = new int[model.AttributeCount];
                int column = firstutility;
                for (int a = 0; a < model.AttributeCount; a++)
                {
                    // starts[a] is the first utility column of attribute a. Attributes not coded
                    // categorical or BTL take one column (a single coefficient), the others one
                    // column per level; a 3-level categorical attribute starting at column 4 fills
                    // 4 to 6, and the next attribute starts at 7.
                    starts[a] = column;
                    if (model.GetAttributeCodingMethod(a) != AttributeCodingMethod.Categorical && model.GetAttributeCodingMethod(a) != AttributeCodingMethod.BTL)
                        utilities.Rows[0].Cells[column++].Value = model.GetAttributeLabel(a);
                    else
                        for (int l = 0; l < model.GetAttributeLevelCount(a); l++)
                            utilities.Rows[0].Cells[column++].Value = model.GetAttributeLabel(a) + ": " + model.GetAttributeLevelLabel(a, l);
                }
                // The None column comes right after the last utility column and is reserved even
                // without a None parameter, so totalcolumn has the same offset either way.
                int nonecolumn = column;
                if (none)
                    utilities.Rows[0].Cells[nonecolumn].Value = "None";
                int totalcolumn = nonecolumn + 1;
                var demographics = project.DemographicProvider;
                for (int r = 0; r < rows.Count; r++)
                {
                    var cells = utilities.Rows[r + 1].Cells;
                    cells[0].Value = rows[r].ID;
                    // With no demographic provider or an unknown respondent, value stays null and
                    // null is written to the extra cells.
                    var respondent = demographics?.GetRespondent(rows[r].ID);
                    for (int e = 0; e < extra.Count; e++)
                    {
                        string value = null;
                        respondent?.TryGetValue(extra[e], out value);
                        // Only the weight column is parsed, with the current culture, so it is
                        // stored as a number the weighted SUMPRODUCT can use; text that fails to
                        // parse is kept as text.
                        cells[1 + e].Value = e == 0 && !string.IsNullOrEmpty(weightvariable) && double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out var w) ? (object)w : value;
                    }
                    // The bound stops at the None column, so any utilities past it are dropped
                    // rather than written over the per-product total columns.
                    for (int u = 0; u < rows[r].Utilities.Length && firstutility + u <= nonecolumn; u++)
                        cells[firstutility + u].Value = rows[r].Utilities[u];
                }

                // Simulator sheet: the exponent, then one row per product with a level number
                // per attribute; a product takes part when its first level is filled in.
                simulator.Rows[0].Cells[0].Value = "Method";
                simulator.Rows[0].Cells[1].Value = method.ToDescription();
                simulator.Rows[1].Cells[0].Value = "Exponent";
                // Default exponent 1; the share formulas reference this cell only when
                // includeexponent is set, otherwise they use the literal 1 and editing the cell
                // has no effect.
                simulator.Rows[1].Cells[1].Value = 1.0;
                string exponent = includeexponent ? FormulaBuilder.CellReference(1, 1, true, true, SimulatorSheet) : "1";
                simulator.Rows[FirstProductRow - 1].Cells[0].Value = "Product";
                for (int a = 0; a < attinfo.AttributeCount; a++)
                    simulator.Rows[FirstProductRow - 1].Cells[1 + a].Value = attinfo.GetAttributeLabel(a);
                // The share column follows the product level columns, one per attribute.
                int sharecolumn = 1 + attinfo.AttributeCount;
                simulator.Rows[FirstProductRow - 1].Cells[sharecolumn].Value = "Share";

                // Per respondent: each product's total utility, then its share.
                for (int p = 0; p < maxproducts; p++)
                {
                    simulator.Rows[FirstProductRow + p].Cells[0].Value = "Product " + (p + 1);
                    utilities.Rows[0].Cells[totalcolumn + p].Value = "Utility " + (p + 1);
                    utilities.Rows[0].Cells[totalcolumn + maxproducts + p].Value = "Share " + (p + 1);
                }
                for (int r = 0; r < rows.Count; r++)
                {
                    var cells = utilities.Rows[r + 1].Cells;
                    for (int p = 0; p < maxproducts; p++)
                    {
                        var parts = new List<string>();
                        for (int a = 0; a < model.AttributeCount; a++)
                        {
                            // Absolute reference to the level number typed for product p and
                            // attribute a on the simulator sheet.
                            string level = FormulaBuilder.CellReference(FirstProductRow + p, 1 + a, true, true, SimulatorSheet);
                            if (model.GetAttributeCodingMethod(a) != AttributeCodingMethod.Categorical && model.GetAttributeCodingMethod(a) != AttributeCodingMethod.BTL)
                            {
                                // Level values use round-trip invariant formatting, so a decimal
                                // point never clashes with the comma argument separator; values
                                // 10, 20, 30 and typed level 2 give
                                // coefficient*CHOOSE(2,10,20,30), which is coefficient times 20.
                                var values = string.Join(",", Enumerable.Range(0, model.GetAttributeLevelCount(a)).Select(l => model.GetAttributeLevelValue(a, l).ToString("R", CultureInfo.InvariantCulture)));
                                parts.Add(FormulaBuilder.CellReference(r + 1, starts[a]) + "*CHOOSE(" + level + "," + values + ")");
                            }
                            else
                            {
                                // INDEX runs over the attribute's level columns in this
                                // respondent's row, and the typed level number picks the column,
                                // so level 2 returns the second level's utility.
                                parts.Add("INDEX(" + FormulaBuilder.CellReference(r + 1, starts[a]) + ":" + FormulaBuilder.CellReference(r + 1, starts[a] + model.GetAttributeLevelCount(a) - 1) + "," + level + ")");
                            }
                        }
                        // A product counts only when its first attribute cell holds a number;
                        // otherwise its total is empty text, which the share formulas treat as
                        // absent.
                        string included = "ISNUMBER(" + FormulaBuilder.CellReference(FirstProductRow + p, 1, true, true, SimulatorSheet) + ")";
                        cells[totalcolumn + p].ApplyFormula("=IF(" + included + "," + string.Join("+", parts) + ",\"\")");
                    }
                    // This respondent's row of product totals, shared by every share formula in
                    // the row.
                    string totals = FormulaBuilder.CellReference(r + 1, totalcolumn) + ":" + FormulaBuilder.CellReference(r + 1, totalcolumn + maxproducts - 1);
                    // The None alternative enters only the logit denominator, as EXP of exponent
                    // times the None utility, and only when the run has a None parameter.
                    string noneterm = none ? "+EXP(" + exponent + "*" + FormulaBuilder.CellReference(r + 1, nonecolumn) + ")" : string.Empty;
                    for (int p = 0; p < maxproducts; p++)
                    {
                        string u = FormulaBuilder.CellReference(r + 1, totalcolumn + p);
                        string share;
                        switch (method)
                        {
                            case SimulationMethod.FirstChoice:
                                // MAX skips the empty text of products left out, and ties split
                                // the choice: two products tied at the maximum get 0.5 each.
                                share = "IF(" + u + "=MAX(" + totals + "),1/COUNTIF(" + totals + "," + u + "),0)";
                                break;
                            case SimulationMethod.PurchaseLikelihood:
                                // Each product's logit against a zero-utility alternative,
                                // independent of the other products, the exponent and None; a
                                // total of 0 gives 0.5.
                                share = "EXP(" + u + ")/(1+EXP(" + u + "))";
                                break;
                            case SimulationMethod.TotalUtility:
                                // The share cell repeats the total, so averaging it below gives
                                // the mean utility.
                                share = u;
                                break;
                            default:
                                // The ISNUMBER factor zeroes the terms of products left out, so
                                // the denominator sums EXP of exponent times total over the
                                // products that take part, plus the None term.
                                share = "EXP(" + exponent + "*" + u + ")/(SUMPRODUCT(ISNUMBER(" + totals + ")*EXP(" + exponent + "*N(+" + totals + ")))" + noneterm + ")";
                                break;
                        }
                        // Blank for products left out, so they add nothing to the averages.
                        cells[totalcolumn + maxproducts + p].ApplyFormula("=IF(ISNUMBER(" + u + ")," + share + ",\"\")");
                    }
                }

                // Shares: the (weighted) average over respondents.
                for (int p = 0; p < maxproducts; p++)
                {
                    // Rows 1 to rows.Count of this product's share column, which is every
                    // respondent below the header.
                    string shares = FormulaBuilder.CellReference(1, totalcolumn + maxproducts + p, true, true, UtilitiesSheet) + ":" + FormulaBuilder.CellReference(rows.Count, totalcolumn + maxproducts + p, true, true, UtilitiesSheet);
                    // Weighted shares are SUMPRODUCT(weights, shares)/SUM(weights); weights 1 and
                    // 3 with shares 0.2 and 0.6 give (0.2+1.8)/4 = 0.5.
                    string formula = string.IsNullOrEmpty(weightvariable)
                        ? "AVERAGE(" + shares + ")"
                        : "SUMPRODUCT(" + FormulaBuilder.CellReference(1, 1, true, true, UtilitiesSheet) + ":" + FormulaBuilder.CellReference(rows.Count, 1, true, true, UtilitiesSheet) + "," + shares + ")/SUM("
                          + FormulaBuilder.CellReference(1, 1, true, true, UtilitiesSheet) + ":" + FormulaBuilder.CellReference(rows.Count, 1, true, true, UtilitiesSheet) + ")";
                    // IFERROR leaves the cell blank where the average fails, for instance AVERAGE
                    // over a column holding only empty text raises a division error.
                    simulator.Rows[FirstProductRow + p].Cells[sharecolumn].ApplyFormula("=IFERROR(" + formula + ",\"\")");
                }

                // The saved workbook opens on the simulator sheet.
                workbook.WindowOptions.SelectedWorksheet = simulator;
                workbook.Save(file);
            }
        }

        /// <summary>
        /// The respondents' utilities, or the one aggregate row.
        /// </summary>
        private static IEnumerable<BRASATEC.Analysis.Utilities.Abstractions.UtilityRecord> Respondents(IUtilityDataProvider run)
        {
            // Individual runs give one row per respondent ID, skipping IDs that have no record.
            if (run is IIndividualUtilities individual)
                return individual.RespondentIDs.Select(individual.GetRespondent).Where(r => r != null);
            // Any other run is cast to aggregate utilities, throwing if it is neither kind, and
            // becomes a single row labelled Aggregate, so each average is just that row's share.
            return new[] { new BRASATEC.Analysis.Utilities.Abstractions.UtilityRecord { ID = "Aggregate", Utilities = ((IAggregateUtilities)run).Utilities } };
        }
    }
}
