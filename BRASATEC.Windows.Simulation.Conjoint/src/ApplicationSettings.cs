using System;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Windows;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>Analysis interface settings.</summary>
    /// <remarks>
    /// 	<para>This class holds settings used in the analysis interface code that must be persisted (e.g. storage of the most recently used projec names), as well as serve as a placeholder for settings to be passed around an application and its subcomponents.</para>
    /// 	<para>Note that project-specific settings (such as a location where reports should be saved) are stored within a concrete object of type <see cref="BRASATEC.Application.IApplicationProject"/>).</para>
    /// </remarks>
    public class ApplicationSettings : ISimulatorSettings, IWPFApplicationSettings, IApplicationSettings
    {

        /// <summary>
        /// Settings layout as first persisted; kept so older files can still be read and upgraded.
        /// </summary>
        public class ApplicationSettings_v1_0_0
        {
            #region Constructors/Destructors

            public ApplicationSettings_v1_0_0()
            {
                CurrentCulture = CultureInfo.CurrentCulture;
            }

            #endregion

            #region Properties
            /// <summary>Name of culture setting currently in use within the application.</summary>
            /// <seealso cref="CurrentCulture"/>
            public String CurrentCultureName {
                get { return CurrentCulture.Name; }
                set
                {
                    // An empty name falls back to the current system culture; a null value would
                    // throw here.
                    if( value.Length > 0 )
                    {
                        CurrentCulture = CultureInfo.CreateSpecificCulture( value );
                    }
                    else
                    {
                        CurrentCulture = CultureInfo.CurrentCulture;
                    }
                }
            }
            #endregion
            [XmlIgnore]
            public CultureInfo CurrentCulture = CultureInfo.CurrentCulture;

            /// <summary>
            /// Auto Check for Updates.
            /// </summary>
            public WebUpdateCheckOptions UpdateCheckOption;

            /// <summary>The location where new projects (which have never been saved) should be
            /// saved.</summary>
            public string DefaultNewProjectDirectory = Path.Combine( System.Environment.GetFolderPath( Environment.SpecialFolder.Personal ), "Valletec Software", "Choice Simulator" );


            /// <summary>Status of the last known set of currently-active forms.</summary>
            /// <seealso cref="BRASATEC.Desktop.Wpf.Application.WindowStateManager"/>
            public WindowStateManager FormStateManager = new WindowStateManager();

            /// <summary>List of recently-opened files, maintained to provide shortcuts in the start pane.</summary>
            public String[] MostRecentlyUsed = new String[0];

            /// <summary>Specifies what the Simulator should do at startup.</summary>
            public StartupOption StartupOption  = StartupOption.None;

            /// <summary>Whether the getting started help should be shown at startup</summary>
            public bool ShowGettingStarted = true;

            /// <summary>Collection of additional settings</summary>
            public SerializableDictionary<string, string> AdditionalSettings = new SerializableDictionary<string, string>();
        }


        /// <summary>
        /// Current persisted settings layout. The window state field is named WindowStateManager
        /// here, where the older layout called it FormStateManager.
        /// </summary>
        public class ApplicationSettings_v1_0_1
        {
            #region Constructors/Destructors

            /// <summary>
            /// Upgrade conversion from the older layout. The culture is reset to the system culture
            /// instead of being copied, and the reference fields are shared with the old object.
            /// </summary>
            public static explicit operator ApplicationSettings.ApplicationSettings_v1_0_1(ApplicationSettings.ApplicationSettings_v1_0_0 oOldSettings)
            {
                ApplicationSettings.ApplicationSettings_v1_0_1 oNewSettings = new ApplicationSettings.ApplicationSettings_v1_0_1();
                oNewSettings.MostRecentlyUsed = oOldSettings.MostRecentlyUsed;
                oNewSettings.WindowStateManager = oOldSettings.FormStateManager;
                oNewSettings.UpdateCheckOption = oOldSettings.UpdateCheckOption;
                oNewSettings.StartupOption = oOldSettings.StartupOption;
                oNewSettings.ShowGettingStarted = oOldSettings.ShowGettingStarted;
                oNewSettings.AdditionalSettings = oOldSettings.AdditionalSettings;
                oNewSettings.DefaultNewProjectDirectory = oOldSettings.DefaultNewProjectDirectory;
                oNewSettings.CurrentCulture = CultureInfo.CurrentCulture;
                return oNewSettings;
            }

            #endregion

            #region Properties
            /// <summary>Name of culture setting currently in use within the application.</summary>
            /// <seealso cref="CurrentCulture"/>
            public String CurrentCultureName
            {
                get { return CurrentCulture.Name; }
                set
                {
                    if( value.Length > 0 )
                    {
                        CurrentCulture = CultureInfo.CreateSpecificCulture( value );
                    }
                    else
                    {
                        CurrentCulture = CultureInfo.CurrentCulture;
                    }
                }
            }
            #endregion
            [XmlIgnore]
            public CultureInfo CurrentCulture = CultureInfo.CurrentCulture;

            /// <summary>
            /// Auto Check for Updates.
            /// </summary>
            public WebUpdateCheckOptions UpdateCheckOption;

            /// <summary>The location where new projects (which have never been saved) should be
            /// saved.</summary>
            public string DefaultNewProjectDirectory = Path.Combine( System.Environment.GetFolderPath( Environment.SpecialFolder.Personal ), "Valletec Software", "Choice Simulator" );


            /// <summary>Status of the last known set of currently-active forms.</summary>
            /// <seealso cref="BRASATEC.Desktop.Wpf.Application.WindowStateManager"/>
            public WindowStateManager WindowStateManager = new WindowStateManager();

            /// <summary>List of recently-opened files, maintained to provide shortcuts in the start pane.</summary>
            public String[] MostRecentlyUsed = new String[0];

            /// <summary>Specifies what the Simulator should do at startup.</summary>
            public StartupOption StartupOption = StartupOption.None;

            /// <summary>Whether the getting started help should be shown at startup</summary>
            public bool ShowGettingStarted = true;

            /// <summary>Collection of additional settings</summary>
            public SerializableDictionary<string, string> AdditionalSettings = new SerializableDictionary<string, string>();
        }

            #region Persistence of settings

            /// <summary>Load settings from a file on disk.</summary>
            /// <returns>Whether settings were successfully loaded.</returns>
            /// <seealso cref="Save"/>
            public bool Load() {
                try {
                    
                    if (File.Exists(strSettingsFile)) {
                        // The object returned depends on the version stored in the file, so each
                        // known layout is tested below.
                        Object oSettings = XmlSerialization.ReadVersionedObjectFromFile(strSettingsFile);
                        if (oSettings is ApplicationSettings.ApplicationSettings_v1_0_1) {
                            //Correct, expected version. Nothing more to do.
                            this.parameters = (ApplicationSettings.ApplicationSettings_v1_0_1)oSettings;
                        }
                        else if (oSettings is ApplicationSettings.ApplicationSettings_v1_0_0) {
                            //Need to upgrade: Copy the old settings to the new:
                            this.parameters = ((ApplicationSettings.ApplicationSettings_v1_0_1)((ApplicationSettings.ApplicationSettings_v1_0_0)oSettings));
                        }
                    }
                    else { //Use defaults
                        // With no file the defaults are used and the load still counts as
                        // successful.
                        this.parameters = new ApplicationSettings.ApplicationSettings_v1_0_1();
                    }
                }
                catch (FileNotFoundException) {
                    //Use defaults:
                    this.parameters = new ApplicationSettings.ApplicationSettings_v1_0_1();
                } 
                catch (System.Exception e) {
                    // Any other failure is reported to the user, defaults are put in place, and
                    // false is returned, so the settings are never left unset.
                    MessageBox.Show(e.Message, e.Source, MessageBoxButton.OK, MessageBoxImage.Information );
                    this.parameters = new ApplicationSettings.ApplicationSettings_v1_0_1();
                    return false;
                }
                return true;
            }

            /// <summary>Save current settings to a file on disk.</summary>
            /// <returns>Whether saving completed successfully.</returns>
            /// <seealso cref="Load"/>
            public bool Save()
            {
                try
                {
                    // Always writes the current layout, so an upgraded file is rewritten in the
                    // newer format on the next save.
                    XmlSerializer<ApplicationSettings_v1_0_1>.WriteToFile( strSettingsFile, parameters, "" );
                }
                catch( System.Exception oError )
                {
                    MessageBox.Show( oError.Message, oError.Source, MessageBoxButton.OK, MessageBoxImage.Information );
                    return false;
                }
                return true;
            }

            #endregion

    #region Setting accessors
    /// <summary>
    /// Get the value of a setting
    /// </summary>
    /// <param name="strSettingName">The name of the setting</param>
    /// <returns>The value of the setting</returns>
    public object GetSetting( string strSettingName )
    {
      try
      {
        // Reflection looks only at public properties of this class; an unknown name makes
        // GetProperty return null, the call then throws, and null is returned.
        return this.GetType().GetProperty( strSettingName ).GetValue( this, null );
      }
      catch
      {
        return null;
      }
    }
        #endregion
        #region Properties
        /// <summary>
        /// The product version is stripped from the per-user data path so every version reads and
        /// writes the same file, which is what makes the upgrade path above reachable.
        /// </summary>
        private static readonly String strSettingsFile = Path.Combine(System.Windows.Forms.Application.UserAppDataPath.Replace(System.Windows.Forms.Application.ProductVersion, string.Empty), @"SimulatorSettings.xml");
        /// <summary>
        /// Defaults are in place even before Load runs, so the accessors always have an object to
        /// read.
        /// </summary>
        private ApplicationSettings_v1_0_1 parameters = new ApplicationSettings_v1_0_1();
        #endregion

        #region ISimulatorSettings Members

        /// <summary>
        /// Read-only here; the manager object is returned and changed in place instead of being
        /// replaced.
        /// </summary>
        public IWindowStateManager WindowStateManager
        {
            get { return parameters.WindowStateManager; }
        }

        public string[] MostRecentlyUsed
        {
            get { return parameters.MostRecentlyUsed; }
            set { parameters.MostRecentlyUsed = value; }
        }

        public StartupOption StartupOption
        {
            get { return parameters.StartupOption; }
            set { parameters.StartupOption = value; }
        }

        public bool ShowGettingStarted
        {
            get { return parameters.ShowGettingStarted; }
            set { parameters.ShowGettingStarted = value; }
        }

        #endregion
    
        #region IWPFApplicationSettings Members

        public string DefaultNewProjectDirectory
        {
            get { return parameters.DefaultNewProjectDirectory; }
            set { parameters.DefaultNewProjectDirectory = value; }
        }

        /// <summary>
        /// Read-only: callers edit the dictionary itself, which is saved together with the other
        /// settings.
        /// </summary>
        public SerializableDictionary<string, string> AdditionalSettings
        {
            get { return parameters.AdditionalSettings; }
        }

        #endregion


        #region IApplicationSettings Members

        public System.Globalization.CultureInfo CurrentCulture
        {
            get
            {
                return parameters.CurrentCulture;
            }
            set
            {
                parameters.CurrentCulture = value;
            }
        }
        
        public WebUpdateCheckOptions UpdateCheckOption
        {
            get
            {
                return parameters.UpdateCheckOption;
            }
            set
            {
                parameters.UpdateCheckOption = value;
            }
        }


        #endregion
    }
}
