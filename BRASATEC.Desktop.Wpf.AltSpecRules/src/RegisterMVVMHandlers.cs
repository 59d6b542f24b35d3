/*
 * Registers AddAltSpecRuleWindow as the view for NewAltSpecRuleViewModel under a name in
 * WindowViewLoadService.
 */
using BRASATEC.Desktop.Wpf.Application;
using System.Diagnostics.CodeAnalysis;

namespace BRASATEC.Desktop.Wpf.AltSpecRules;

[ExcludeFromCodeCoverage]
public static class RegisterMVVMHandlers
{
    public static void Register()
    {
        WindowViewLoadService.Register(typeof(AddAltSpecRuleWindow), typeof(NewAltSpecRuleViewModel), "AddAltSpecRuleWindow");
    }
}
