/*
 * Holds the outcome of checking a script: a severity, the script region it refers to, and a
 * message. The context constructor takes its region from the rule's start and stop tokens. The
 * severity-only constructor leaves every region position at -1 and keeps DefaultMessage.
 */
using System;
using Antlr4.Runtime;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    public class CalvaVelResult
    {
        public static readonly string DefaultMessage = "The script is valid!";

        public CalvaVelResult(CalvaVelResultStatus severity, ScriptRegion region, string message)
        {
            Severity = severity;
            Region = region;
            Message = message ?? throw new ArgumentNullException(nameof(message));
        }

        public CalvaVelResult(CalvaVelResultStatus severity, ParserRuleContext context, string message)
            : this(severity, new ScriptRegion(context), message)
        {
        }

        public CalvaVelResult(CalvaVelResultStatus severity)
        {
            Severity = severity;
            Region = new ScriptRegion(null, null);
        }

        public CalvaVelResultStatus Severity { get; set; }

        public ScriptRegion Region { get; }

        public string Message { get; set; } = DefaultMessage;
    }
}
