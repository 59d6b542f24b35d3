using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Reflection;
using System.Windows.Markup;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /*
     * Support classes for the Simulator Permissions UI
     */
    class MultiPermissionVisibilityConverter : IValueConverter
    {
        // this converter is used to test an ISimulatorPermissions on multiple simulator permissions at the same time, all of
        // which must be in the same visibility state (i.e. if any of the indicated permissions are not hidden, the converter
        // converts to Visible.
        // - value is an ISimulatorPermissions object (e.g. a SimulatorPermissions object, or a StaticPermissions object)
        // - parameter is a string of comma-separated permission names
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The parameter must be a non-null string; names are split on commas only, so
                // spaces after commas are kept as part of each name.
                List<SimulatorPermission> permissionarray = (parameter as string).Split(',').Select(s => s.FromString<SimulatorPermission>()).ToList();
                // A non-null value is expected to implement ISimulatorPermissions.
                ISimulatorPermissions permissions = value as ISimulatorPermissions;
                foreach (SimulatorPermission permission in permissionarray)
                {
                    // Any one non-hidden permission is enough: for "A,B" with A at Hide and B at
                    // any other level, the result is Visible.
                    if (permissions[permission] != PermissionLevel.Hide)
                        return Visibility.Visible;
                }
                // Collapsed only when every listed permission is at Hide.
                return Visibility.Collapsed;
            }
            return Visibility.Visible; // default, if there is no converter available to convert the value to an ISimulatorPermissions? shouldn't really happen
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    // this converter is real identical to the PermissionVisibility converter, except the output is a boolean: true if the permission
    // is set to visibility, false if not.  it is used to indicate if a group should have a particular expander status or not
    class PermissionBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Same parsing rules as MultiPermissionVisibilityConverter: non-null parameter,
                // comma-separated, untrimmed.
                List<SimulatorPermission> permissionarray = (parameter as string).Split(',').Select(s => s.FromString<SimulatorPermission>()).ToList();
                ISimulatorPermissions permissions = value as ISimulatorPermissions;
                foreach (SimulatorPermission permission in permissionarray)
                {
                    if (permissions[permission] != PermissionLevel.Hide)
                        return true;
                }
                // False only when every listed permission is at Hide; a null value gives true.
                return false;
            }
            return true; // default, if there is no converter available to convert the value to an ISimulatorPermissions? shouldn't really happen
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    class MultiPermissionInverseVisibilityConverter : IValueConverter
    {
        // this converter is used to test an ISimulatorPermissions on multiple simulator permissions at the same time, all of
        // which must be in the same visibility state (i.e. if any of the indicated permissions are not hidden, the converter
        // converts to Collapsed.
        // - value is an ISimulatorPermissions object (e.g. a SimulatorPermissions object, or a StaticPermissions object)
        // - parameter is a string of comma-separated permission names
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                List<SimulatorPermission> permissionarray = (parameter as string).Split(',').Select(s => s.FromString<SimulatorPermission>()).ToList();
                ISimulatorPermissions permissions = value as ISimulatorPermissions;
                foreach (SimulatorPermission permission in permissionarray)
                {
                    if (permissions[permission] != PermissionLevel.Hide)
                        return Visibility.Collapsed;
                }
                // Visible only when every listed permission is at Hide; a null value gives
                // Collapsed, the opposite of the non-inverse converter.
                return Visibility.Visible;
            }
            return Visibility.Collapsed; // default, if there is no converter available to convert the value to an ISimulatorPermissions? shouldn't really happen
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    class LicensePermissionVisibilityConverter : IValueConverter, IMultiValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A single binding is wrapped so both binding styles share one evaluation path.
            return Convert(new object[] { value }, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// If several values implement ISimulatorPermissions, the last one wins; other values are
        /// ignored, though in a MultiBinding their changes still trigger re-evaluation.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ISimulatorPermissions perms = null;

            foreach (var val in values)
            {
                if (val != null)
                {
                    ISimulatorPermissions iperms = val as ISimulatorPermissions;
                    if (iperms != null)
                        perms = iperms;
                }
            }

            // The parameter mixes bracketed licence flags with bare permission names, e.g.
            // "[HasSimLicense],SomePermission".
            string[] permissionarray = (parameter as string).Split(',');

            // these are positive-only flags - things that must be true to be Visible (unlike the SimulatorPermissions, which are both positive or negative flags, and can evaluate to a PermissionLevel.Hide)
            string[] licenseflags = permissionarray.Where(f => f.StartsWith("[") && f.EndsWith("]")).ToArray();

            // Licence flags combine with AND: any failing flag collapses the control, and
            // bracketed names not listed in the switch are ignored.
            Visibility licenseVisibility = Visibility.Visible;
            var simsLicense = LicensingHelpers.IsUserSignedIn;
            // Product licences only count while the user is signed in.
            var hasSimsLicense = simsLicense && LicensingHelpers.IsLicensedProduct("SIMS");
            var hasClientSimBuilderLicense = simsLicense && LicensingHelpers.IsLicensedProduct("CLIENTSIMBLDRS");
            foreach (var licenseFlag in licenseflags)
            {
                switch (licenseFlag)
                {
                    case "[IsUserSignedIn]":
                        if (!simsLicense) licenseVisibility = Visibility.Collapsed;
                        break;
                    case "[HasSimLicense]":
                        if (!hasSimsLicense) licenseVisibility = Visibility.Collapsed;
                        break;
                    case "[HasClientSimBuilderLicense]":
                        if (!hasClientSimBuilderLicense) licenseVisibility = Visibility.Collapsed;
                        break;
                    case "[HasAdvancedSize]":
                        if (!simsLicense || LicensingHelpers.GetLicenseSize() != "Advanced") licenseVisibility = Visibility.Collapsed;
                        break;
                    case "[HasAcademicSize]":
                        // Either academic size string passes, and unlike the other flags this one
                        // does not check sign-in.
                        if (LicensingHelpers.GetLicenseSize() != "Academic" &&
                            LicensingHelpers.GetLicenseSize() != "Academic Research")
                            licenseVisibility = Visibility.Collapsed;
                        break;
                }
            }

            if (perms != null)
            {
                // Bracketed flags are removed before the remaining names are parsed as
                // SimulatorPermission values.
                List<SimulatorPermission> permissionsToCheck = permissionarray.Where(f => !licenseflags.Contains(f)).Select(s => s.FromString<SimulatorPermission>()).ToArray().ToList();
                // Permission names combine with OR; if the parameter holds only licence flags,
                // this list is empty and the result stays Collapsed.
                Visibility permissionsVisibility = Visibility.Collapsed;
                foreach (SimulatorPermission permission in permissionsToCheck)
                {
                    if (perms[permission] != PermissionLevel.Hide)
                    {
                        permissionsVisibility = Visibility.Visible;
                    }
                }
                // The final result needs both the licence check and the permission check to pass.
                if (licenseVisibility == Visibility.Visible)
                    return permissionsVisibility;
                return Visibility.Collapsed;
            }

            // Without a permissions object, only the licence flags decide; with no flags the
            // result is Visible.
            return licenseVisibility;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    //This converter enables us to use enumeration binding in the Editors.
    // Requires:
    // <Application.Resources>
    // <local:EnumBooleanConverter x:Key="enumBooleanConverter" /> (or something like this depending on where the wpf enumeration converter is)
    //<RadioButton IsChecked="{Binding Path=YourProperty, Converter={StaticResource enumBooleanConverter}, ConverterParameter=OptionOneValue}"/>
    //<RadioButton IsChecked="{Binding Path=YourProperty, Converter={StaticResource enumBooleanConverter}, ConverterParameter=OptionTwoValue}"/>
    //<RadioButton IsChecked="{Binding Path=YourProperty, Converter={StaticResource enumBooleanConverter}, ConverterParameter=OptionFiveValue}"/>
    class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targettype, object parameter, System.Globalization.CultureInfo culture)
        {
            string enummember = parameter as string;
            if (enummember == null)
                return DependencyProperty.UnsetValue;

            // The value must be a non-null enum; values that are not a named member, such as
            // combined flags, give UnsetValue.
            if (!Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;

            // The parameter must name a member exactly, because an unknown name throws.
            return Enum.Parse(value.GetType(), enummember).Equals(value);
        }

        public object ConvertBack(object value, Type targettype, object parameter, System.Globalization.CultureInfo culture)
        {
            string enummember = parameter as string;
            // The value must be a bool, as from a RadioButton's IsChecked.
            bool checkedvalue = (bool)value;
            if (enummember == null || !checkedvalue)
            {
                try
                {
                    // Enum.Parse accepts numeric text, so this yields the zero value even when no
                    // member is named for it.
                    return Enum.Parse(targettype, "0");
                }
                // if the targetType cannot be parsed from 0, then this will throw an exception, in which case we 
                // return a "transparent" value indicating that there is no change to the underlying property
                catch (Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }
            else
            {
                // Case-sensitive; the parameter must match a member name of the target enum.
                return Enum.Parse(targettype, enummember);
            }
        }
    }
}
