/*
 * Settings a logit run reads: report detail, step value, iteration cap, convergence limit and
 * constraints.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.ACBC {
    public interface ILogitSettings {
        LogitReportDetail ReportDetail { get; }
        double StepValue { get; }
        int MaxIterations { get; }
        double ConvergenceLimit { get; }
        IEnumerable<Constraint> Constraints { get; }
    }
}
