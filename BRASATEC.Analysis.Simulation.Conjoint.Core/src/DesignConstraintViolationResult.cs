/*
 * Carries the outcome of a design constraint check: a status, which is NotProhibited unless one is
 * given, and an optional message, which the checks shown here set only for warnings.
 */
using System;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class DesignConstraintViolationResult
    {
        public DesignConstraintViolationResultStatus Status { get; set; }
        public String Message { get; set; }

        public DesignConstraintViolationResult(DesignConstraintViolationResultStatus status = DesignConstraintViolationResultStatus.NotProhibited, string message = null)
        {
            Status = status;
            Message = message;
        }
    }
}
