/*
 * Three-state telemetry setting; NotSet is the enum's default zero value.
 */
namespace BRASATEC.Desktop.Application.Telemetry
{
    public enum AllowTelemetryOption
    {
        NotSet,
        Yes,
        No
    }
}
