/*
 * Lists startup actions, each tagged with a Description attribute that holds its display text.
 */
using System.ComponentModel;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public enum StartupOption
    {
        [Description("Show Project Wizard")]  ProjectWizard,

        [Description("Load Last Project")]    LastProject,

        [Description("Do nothing")]           None
    }
}
