using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.Win32;

namespace CyviVex
{
    public class Feedback
    {
        private const string publicRsaString = "<RSAKeyValue><Modulus>5G970OZYuhqtz3W4dfShDynmnugpV8lQ0obuH9hPlSUp3OgkQCAFDsFUwn2nZKPN04csqt6CtleasrwRAs5IuYxLjMdojvRtYnI9zyKUCtj6QIIFoobF3t1KSWw8Wnnxbj7SU1tg7xT9g3ImLa6+zLTkWkQzcFQ9lgYPsEgzW4M=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// The temp file location that the xml to send is being written to
        /// </summary>
        private string tempFeedBackFileName = Path.Combine(Path.GetTempPath(), "SynetorsFeedback.xml");
        
        /// <summary>
        /// This is the Xml document that holds the contents of the data
        /// </summary>
        private XmlDocument feedbackDoc = new XmlDocument();

        #region Public Properties

        /// <summary>
        /// Gets or sets the location of the Feedback xml file
        /// </summary>
        public string FeedbackFileLocation
        {
            get 
            { 
                return this.tempFeedBackFileName; 
            }
            set
            {
                this.tempFeedBackFileName = value;
            }
        }

        /// <summary>
        /// Gets the feedback document
        /// </summary>
        public XmlDocument FeedbackDocument
        {
            get
            {
                return this.feedbackDoc;
            }
        }

        #endregion //Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Feedback class, creating the file in it's default location in the
        /// temp directory.
        /// </summary>
        public Feedback()
        {
            tempFeedBackFileName = Path.Combine(Path.GetTempPath(), "SynetorsFeedback.xml");
        }

        /// <summary>
        /// Initializes a new instance of the Feedback class with a user specified location to save the feedback file
        /// to
        /// </summary>
        /// <param name="feedbackFileLocation"></param>
        public Feedback(string feedbackFileLocation)
        {
            this.tempFeedBackFileName = feedbackFileLocation;
        }
        #endregion //Constructors

        #region Private Members

        /// <summary>
        /// Checks how a computer is connected to the internet.
        /// </summary>
        /// <returns>A string value that represents the connection being used to connect to the internet.</returns>
        private string CheckInetConnection()
        {
            //  Connections to the internet.
            //
            InetConnState flags = 0;
            if (InternetGetConnectedState(ref flags, 0))
            {
                if ((flags & InetConnState.lan) != 0)
                {
                    return "LAN";
                }

                if ((flags & InetConnState.modem) != 0)
                {
                    return "Modem";
                }

                if ((flags & InetConnState.configured) != 0)
                {
                    return "Configured";
                }

                if ((flags & InetConnState.proxy) != 0)
                {
                    return "Proxy";
                }

                if ((flags & InetConnState.ras) != 0)
                {
                    return "RAS";
                }

                if ((flags & InetConnState.offline) != 0)
                {
                    return "Offline";
                }
            }

            return "NotConnected";
        }
        
        /// <summary>
        /// This is the enumeration of the different flags that the InternetGetConnectedState checks to see
        /// how a computer is connected to the internet
        /// </summary>
        [Flags]
        private enum InetConnState : int
        {
            modem       = 0x0001,
            lan         = 0x0002,
            proxy       = 0x0004,
            ras         = 0x0010,
            offline     = 0x0020,
            configured  = 0x0040
        }

        /// <summary>
        /// This method is called to determine the connection type.
        /// </summary>
        /// <param name="lpSFlags">Reference of the Internet connection state.</param>
        /// <param name="dwReserved">Reserved, must be zero.</param>
        /// <returns>true if there is a connection to the internet.</returns>
         [DllImport("wininet.dll", SetLastError = true)]
        private extern static bool InternetGetConnectedState(ref InetConnState lpSFlags, int dwReserved);


        /// <summary>
        /// Adds a single element to the data node that contains all the info about the machine the install is running on.
        /// </summary>
        private void AddMachineInformation()
        {
            // Now add the elements to the documnt
            XmlNode machineNode = feedbackDoc.SelectSingleNode("/FeedbackRoot/MachineInformation");
            if (machineNode == null)
            {
                machineNode = feedbackDoc.CreateNode(XmlNodeType.Element, "MachineInformation", feedbackDoc.NamespaceURI);
            }

            AddSingleElement("OSName", Environment.OSVersion.VersionString, machineNode);
            AddSingleElement("RegionalLanguageSettings", System.Threading.Thread.CurrentThread.CurrentUICulture.EnglishName, machineNode);
            AddSingleElement("InternetConnectionType", CheckInetConnection(), machineNode);
          
            feedbackDoc.FirstChild.AppendChild(machineNode);
        }

        /// <summary>
        /// Adds a single element to the data node with the provided name and value
        /// </summary>
        /// <param name="name">The name of the element</param>
        /// <param name="value">The text of the value of the element</param>
        /// <param name="parentNode">The node that this element will be appended to</param>
        private void AddSingleElement(string name, string value, XmlNode parentNode)
        {
            XmlNode singleNode = parentNode.SelectSingleNode(name);
            if (singleNode != null)
            {
                singleNode.InnerText = value;
                return;
            }

            singleNode = feedbackDoc.CreateNode(XmlNodeType.Element, name, feedbackDoc.NamespaceURI);
            singleNode.InnerText = value;
            parentNode.AppendChild(singleNode);
        }

        #endregion //Private Members

        #region Installation Methods

        /// <summary>
        /// This method creates a new file in the XML feedback dir for the product that is being installed
        /// </summary>
        public void CreateFeedbackFile()
        {
            // Make sure that we are starting fresh, after the installer runs, it is deleted
            this.DeleteFeedbackFile();

            // Now create the Xml File
            this.feedbackDoc = new XmlDocument();
            XmlNode feedbackRoot = feedbackDoc.CreateNode(XmlNodeType.Element, "FeedbackRoot", feedbackDoc.NamespaceURI);
            feedbackDoc.AppendChild(feedbackRoot);
            this.feedbackDoc.Save(this.tempFeedBackFileName);
        }

        /// <summary>
        /// Makes sure that the XmlDocument socument in memory is saved back to the file on disk
        /// </summary>
        public void SaveFeedbackFile()
        {
            this.feedbackDoc.Save(this.tempFeedBackFileName);
        }
        
        /// <summary>
        /// This method deletes the feedback file from the user's temp files
        /// </summary>
        public void DeleteFeedbackFile()
        {
            if (File.Exists(this.tempFeedBackFileName))
            {
                File.Delete(this.tempFeedBackFileName);
            }
        }

        /// <summary>
        /// Loads the current feedback xml data into the XmlDocument object
        /// </summary>
        public void LoadFeedbackFile()
        {
            if (File.Exists(this.tempFeedBackFileName))
            {
                this.feedbackDoc.Load(this.tempFeedBackFileName);
            }
            else
            {
                this.CreateFeedbackFile();
            }
        }
    
        /// <summary>
        /// Initializes the feedback file that will be sent to the synetors feedback server.
        /// Begins the Xml file for all the feedback info collected
        /// </summary>
        public void InitializeFeedbackFile()
        {
            RegistryKey feedbackKey = Registry.CurrentUser.OpenSubKey(@"Software\Synetors\Feedback");
            string feedbackID = string.Empty;
            if (feedbackKey != null)
            {
                object idValue = feedbackKey.GetValue("ID");
                if (idValue != null)
                {
                    feedbackID = idValue.ToString();
                }
                else
                {
                    feedbackID = this.CreateFeedbackGuid();
                }
            }
            else
            {
                feedbackID = this.CreateFeedbackGuid();
            }

            this.AddWrapperInformation("FeedbackGUID", feedbackID);
            this.AddMachineInformation();
            this.AddSoftwareInformation();
        }

        /// <summary>
        /// Sets the screen resolution element of the machine information node.
        /// </summary>
        /// <param name="resolution">The text of the screen resolution</param>
        public void AddScreenResolutionNode(string resolution)
        {
            XmlNode machineNode = feedbackDoc.SelectSingleNode("/FeedbackRoot/MachineInformation");
            if (machineNode == null)
            {
                machineNode = feedbackDoc.CreateNode(XmlNodeType.Element, "MachineInformation", feedbackDoc.NamespaceURI);
                feedbackDoc.FirstChild.AppendChild(machineNode);
            }

            AddSingleElement("ScreenResolution", resolution, machineNode);
        }

        /// <summary>
        /// Creates a node that contains all the info about the wrapper used to start the installer.
        /// </summary>
        /// <param name="elementName">The name of the wrapper element</param>
        /// <param name="value">The text of the value of the element</param>
        public void AddWrapperInformation(string elementName, string value)
        {
            XmlNode wrapperNode = feedbackDoc.SelectSingleNode("/FeedbackRoot/WrapperInformation");
            if (wrapperNode == null)
            {
                wrapperNode = feedbackDoc.CreateNode(XmlNodeType.Element, "WrapperInformation", feedbackDoc.NamespaceURI);
                feedbackDoc.FirstChild.AppendChild(wrapperNode);
            }

            AddSingleElement(elementName, value, wrapperNode);
        }
        
        /// <summary>
        /// Adds an error to the Wrapper information section of the xml file
        /// </summary>
        /// <param name="error">The text for the error that was encountered</param>
        public void AddWrapperError(string error)
        {
                XmlNode wrapperNode = feedbackDoc.SelectSingleNode("/FeedbackRoot/WrapperInformation");
                if (wrapperNode == null)
                {
                    wrapperNode = feedbackDoc.CreateNode(XmlNodeType.Element, "WrapperInformation", feedbackDoc.NamespaceURI);
                    feedbackDoc.FirstChild.AppendChild(wrapperNode);
                }

                // Now, add the errors node if it doesn't exist
                XmlNode errorsNode = wrapperNode.SelectSingleNode("WrapperErrors");
                if (errorsNode == null)
                {
                    errorsNode = feedbackDoc.CreateNode(XmlNodeType.Element, "WrapperErrors", feedbackDoc.NamespaceURI);
                    wrapperNode.AppendChild(errorsNode);
                }

                XmlNode errorNode = feedbackDoc.CreateNode(XmlNodeType.Element, "WrapperError", feedbackDoc.NamespaceURI);
                errorNode.InnerText = error;
                errorsNode.AppendChild(errorNode);
        }

        /// <summary>
        /// This method adds a node to the feedback xml file that will contain all of the feedback
        /// information for a certain install.  For each product being installed by the wrapper,
        /// we are to send an installer node for it
        /// </summary>
        /// <param name="installerGuid"></param>
        public void AddInstallerInformation(string installerGuid)
        {
            // If the file doesn't exist, create it
            if (!File.Exists(this.tempFeedBackFileName))
            {
                this.CreateFeedbackFile();
            }

            // Load the current feedback xml file
            this.feedbackDoc.Load(this.tempFeedBackFileName);

            // Check to see if that particular guid installer node has already been set
            XmlNode installerNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/Installers/Installer[ProductCode='" + installerGuid + "']");
            if (installerNode != null)
            {
                // This node has already been set, nothing more to do
                return;
            }

            // Create the InstallerNode and append it to the Installers node
            XmlNode installersNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/Installers");
            if (installersNode == null)
            {
                installersNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Installers", this.feedbackDoc.NamespaceURI);
                this.feedbackDoc.FirstChild.AppendChild(installersNode);
            }

            installerNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Installer", this.feedbackDoc.NamespaceURI);

            // Create the individual elements and append them to the installer node
            XmlNode installerNameNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Name", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(installerNameNode);

            XmlNode productCodeNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "ProductCode", this.feedbackDoc.NamespaceURI);
            productCodeNode.InnerText = installerGuid;
            installerNode.AppendChild(productCodeNode);

            XmlNode versionNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Version", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(versionNode);

            XmlNode featuresNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Features", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(featuresNode);

            XmlNode userCanceledInstallerNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "InstallerCanceled", this.feedbackDoc.NamespaceURI);
            userCanceledInstallerNode.InnerText = "False";
            installerNode.AppendChild(userCanceledInstallerNode);

            XmlNode installerRunningTimeNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "InstallRunningTime", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(installerRunningTimeNode);

            XmlNode installTypeNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "InstallType", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(installTypeNode);

            XmlNode installLevelNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "InstallLevel", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(installLevelNode);

            XmlNode installationErrorsNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "InstallationErrors", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(installationErrorsNode);

            XmlNode defaultPathChangedNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "DefaultPathChanged", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(defaultPathChangedNode);

            XmlNode smartlyNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "SmartlyDetected", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(smartlyNode);

            XmlNode totalDownloadTimeNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "TotalInstallDownloadTime", this.feedbackDoc.NamespaceURI);
            installerNode.AppendChild(totalDownloadTimeNode);

            // Now append the installer node to the installers node
            installersNode.AppendChild(installerNode);

            this.feedbackDoc.Save(this.tempFeedBackFileName);
        }

        /// <summary>
        /// This method sets an element of the Installer node to an element value
        /// </summary>
        /// <param name="installGuid">The guid of the install node to add or change the element to</param>
        /// <param name="elementName">The name of the element to set the value to</param>
        /// <param name="elementValue">The text of the value that this element should be set to</param>
        public void AddInstallerElement(string installGuid, string elementName, string elementValue)
        {
            // If the file doesn't exist, create it
            if (!File.Exists(this.tempFeedBackFileName))
            {
                this.CreateFeedbackFile();
            }

            // Load the current feedback xml file
            this.feedbackDoc.Load(this.tempFeedBackFileName);

            XmlNode installerNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/Installers/Installer[ProductCode='" + installGuid + "']");
            if (installerNode != null)
            {
                XmlNode versionNode = installerNode.SelectSingleNode(elementName);
                if (versionNode != null)
                {
                    versionNode.InnerText = elementValue;
                }
                else
                {
                    this.AddSingleElement(elementName, elementValue, installerNode);
                }
            }

            this.feedbackDoc.Save(this.tempFeedBackFileName);
        }

        /// <summary>
        /// This method sets the features node of the Installer node with the csv value of the installed features
        /// </summary>
        /// <param name="installGuid">The guid of the install node to add or change the features to</param>
        /// <param name="featuresList">The CSV string of the list of features to install</param>
        public void AddInstallerFeaturesElement(string installGuid, string featuresList)
        {
            // If the file doesn't exist, create it
            if (!File.Exists(this.tempFeedBackFileName))
            {
                this.CreateFeedbackFile();
            }

            // Load the current feedback xml file
            this.feedbackDoc.Load(this.tempFeedBackFileName);

            XmlNode installerNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/Installers/Installer[ProductCode='" + installGuid + "']");
            if (installerNode != null)
            {
                XmlNode featuresNode = installerNode.SelectSingleNode("Features");
                if (featuresNode != null)
                {
                    string[] features = featuresList.Split(',');

                    foreach (string feature in features)
                    {
                        XmlNode featureNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Feature", this.feedbackDoc.NamespaceURI);
                        featureNode.InnerText = feature;
                        featuresNode.AppendChild(featureNode);
                    }
                }
            }

            this.feedbackDoc.Save(this.tempFeedBackFileName);
        }

        /// <summary>
        /// This method adds an error message to the specified install node
        /// </summary>
        /// <param name="installGuid">The guid of the install node to add or change the error</param>
        /// <param name="error">The text of the error message</param>
        public void AddInstallerError(string installGuid, string error)
        {
            // If the file doesn't exist, create it
            if (!File.Exists(this.tempFeedBackFileName))
            {
                this.CreateFeedbackFile();
            }

            // Load the current feedback xml file
            this.feedbackDoc.Load(this.tempFeedBackFileName);

            XmlNode installerNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/Installers/Installer[ProductCode='" + installGuid + "']");
            if (installerNode != null)
            {
                XmlNode errorsNode = installerNode.SelectSingleNode("InstallationErrors");
                if (errorsNode != null)
                {
                    XmlNode errorNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Error", this.feedbackDoc.NamespaceURI);
                    errorNode.InnerText = error;
                    errorsNode.AppendChild(errorNode);
                }
            }

            this.feedbackDoc.Save(this.tempFeedBackFileName);
        }
        #endregion //Installation Methods

        #region Software Information Methods
        /// <summary>
        /// Creates a node that contains all the info about Software installed on the machine.
        /// </summary>
        private void AddSoftwareInformation()
        {
            // Create the Software information node
            XmlNode wrapperNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/SoftwareInformation");
            if (wrapperNode == null)
            {
                wrapperNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "SoftwareInformation", this.feedbackDoc.NamespaceURI);
                this.feedbackDoc.FirstChild.AppendChild(wrapperNode);
            }

            // Call all the sub methods that set the different types of Software
            this.AddBrowserInformation();
            this.AddNetFrameworks();
            this.AddVisualStudioVersions();
            this.AddSoftwareFromUninstallList();
        }
        
        /// <summary>
        /// Copied from the Wrapper.  Adds all the browser Software info to the software node.
        /// </summary>
        private void AddBrowserInformation()
        {
            this.AddInternetExplorerInformation();
            this.AddFirefoxInformation();
            this.AddGoogleChromeInformation();
            this.AddSafariInformation();
        }
        
        /// <summary>
        /// Copied from the Wrapper.  Adds the InternetExplorer info to the software node.
        /// </summary>
        private void AddInternetExplorerInformation()
        {
            RegistryKey ieReg = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer");
            if (ieReg != null && ieReg.GetValue("Version") != null)
            {
                this.AddSoftwareNode("Internet Explorer", ieReg.GetValue("Version").ToString(), "Browser");
            }
        }

        /// <summary>
        /// Copied from the Wrapper.  Adds the Firefox info to the software node.
        /// </summary>
        private void AddFirefoxInformation()
        {
            RegistryKey firefoxReg = Registry.LocalMachine.OpenSubKey(@"Software\Mozilla\Mozilla Firefox");
            if (firefoxReg != null && firefoxReg.GetValue("CurrentVersion") != null)
            {
                this.AddSoftwareNode("Mozilla Firefox", firefoxReg.GetValue("CurrentVersion").ToString(), "Browser");
            }
        }

        /// <summary>
        /// Copied from the Wrapper.  Adds the Google Chrome info to the software node.
        /// </summary>
        private void AddGoogleChromeInformation()
        {
            RegistryKey chromeReg = Registry.CurrentUser.OpenSubKey(@"Software\Google\Update\Clients");
            if (chromeReg != null)
            {
                foreach (string subKey in chromeReg.GetSubKeyNames())
                {
                    RegistryKey reg = chromeReg.OpenSubKey(subKey);
                    if (reg.GetValue("name") != null && reg.GetValue("name").ToString().Equals("Google Chrome", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (reg.GetValue("pv") != null)
                        {
                            this.AddSoftwareNode("Google Chrome", reg.GetValue("pv").ToString(), "Browser");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copied from the Wrapper.  Adds the Apple Safari info to the software node.
        /// </summary>
        private void AddSafariInformation()
        {
            RegistryKey safariReg = Registry.LocalMachine.OpenSubKey(@"Software\Apple Computer, Inc.\Safari");
            if (safariReg != null && safariReg.GetValue("Version") != null)
            {
                this.AddSoftwareNode("Safari", safariReg.GetValue("Version").ToString(), "Browser");
            }
        }

        /// <summary>
        /// Adds a single element to the data node with the provided name and value
        /// </summary>
        /// <param name="softwareName">The name of the software node</param>
        /// <param name="softwareVersion">The text of the version of the element</param>
        /// <param name="softwareType">The software type</param>
        private void AddSoftwareNode(string softwareName, string softwareVersion, string softwareType)
        {
            // Create the Software information node
            XmlNode wrapperNode = this.feedbackDoc.SelectSingleNode("/FeedbackRoot/SoftwareInformation");
            if (wrapperNode == null)
            {
                wrapperNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "SoftwareInformation", this.feedbackDoc.NamespaceURI);
                this.feedbackDoc.FirstChild.AppendChild(wrapperNode);
            }

            XmlNode softwareNode = this.feedbackDoc.CreateNode(XmlNodeType.Element, "Software", this.feedbackDoc.NamespaceURI);
            this.AddSingleElement("SoftwareName", softwareName, softwareNode);
            this.AddSingleElement("SoftwareVersion", softwareVersion, softwareNode);
            this.AddSingleElement("SoftwareType", softwareType, softwareNode);

            wrapperNode.AppendChild(softwareNode);
        }

        /// <summary>
        /// Gets the version of all .Net frameworks
        /// </summary>
        private void AddNetFrameworks()
        {
            this.AddNetFrameworkVersion("v2.0.50727");
            this.AddNetFrameworkVersion("v3.0");
            this.AddNetFrameworkVersion("v3.5");
            this.AddNetFrameworkVersion(@"v4\Client");
            this.AddNetFrameworkVersion(@"v4\Full");
        }

        /// <summary>
        /// Gets the specific framework version if it is installed
        /// </summary>
        /// <param name="clrVersion">The version of the Framework that we are 
        /// looking for to see if it is installed on the computer.
        /// </param>
        private void AddNetFrameworkVersion(string clrVersion)
        {
            RegistryKey ndpReg = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP");
            if (ndpReg != null)
            {
                RegistryKey subKey = ndpReg.OpenSubKey(clrVersion);
                if (subKey != null)
                {
                    object install = subKey.GetValue("Install");
                    if (install != null && (int)install != 0)
                    {
                        object version = subKey.GetValue("Version");
                        this.AddSoftwareNode("Microsoft .NET Framework " + clrVersion.Replace('\\', ' '), version.ToString(), "NETFramework");
                    }
                }
            }
        }

        /// <summary>
        /// Copied from the Wrapper.  Loads the VisualStudio versions.
        /// </summary>
        private void AddVisualStudioVersions()
        {
            RegistryKey visualStudioReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio");
            if (visualStudioReg != null)
            {
                foreach (string versionNumber in visualStudioReg.GetSubKeyNames())
                {
                    System.Text.RegularExpressions.Regex versionChecker = new System.Text.RegularExpressions.Regex(@"\d+\.\d+");
                    if (versionChecker.IsMatch(versionNumber))
                    {
                        RegistryKey versionReg = visualStudioReg.OpenSubKey(versionNumber);

                        if (versionReg.GetValue("InstallDir") != null)
                        {
                            this.AddSoftwareNode("Visual Studio", versionNumber, "Development IDE");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copied from the Wrapper.  Gets all the installed software from the uninstall list.
        /// </summary>
        private void AddSoftwareFromUninstallList()
        {
            RegistryKey uninstallRootReg = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");
            System.Text.RegularExpressions.Regex guidChecker = new System.Text.RegularExpressions.Regex(@".*{[\w|-]+?}.*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Regex synetorsName = new System.Text.RegularExpressions.Regex(@".*Synetors.*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Regex expressionBlendName = new System.Text.RegularExpressions.Regex(@".*Microsoft.*?Expression.*?Blend.*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Regex sqlServerName = new System.Text.RegularExpressions.Regex(@".*Microsoft.*?SQL.*?Server.*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            foreach (string uninstallEntry in uninstallRootReg.GetSubKeyNames())
            {
                RegistryKey uninstallEntryReg = uninstallRootReg.OpenSubKey(uninstallEntry);
                if (uninstallEntryReg != null)
                {
                    if (guidChecker.IsMatch(uninstallEntry))
                    {
                        object displayName = uninstallEntryReg.GetValue("DisplayName");
                        object displayVersion = uninstallEntryReg.GetValue("DisplayVersion");

                        if (displayName != null && displayVersion != null)
                        {
                            if (synetorsName.IsMatch(displayName.ToString()))
                            {
                                AddSoftwareNode(displayName.ToString(), displayVersion.ToString(), "IGProduct");
                            }
                            else if (expressionBlendName.IsMatch(displayName.ToString()))
                            {
                                AddSoftwareNode(displayName.ToString(), displayVersion.ToString(), "Development IDE");
                            }
                            else if (sqlServerName.IsMatch(displayName.ToString()))
                            {
                                AddSoftwareNode(displayName.ToString(), displayVersion.ToString(), "SQL");
                            }
                        }
                    }
                }
            }            
        }
        #endregion //Software Information Methods

        #region Encryption Methods

        /// <summary>
        /// This method creates a new guid for the feedback file.  Stores that value in the
        /// registry so that user's running subsequent builds will not need to calculate a new
        /// GUID for feedback purposes.
        /// </summary>
        /// <returns>A string value of the GUID</returns>
        private string CreateFeedbackGuid()
        {
            RegistryKey feedbackKey = Registry.CurrentUser.CreateSubKey(@"Software\Synetors\Feedback");
            string id = Guid.NewGuid().ToString();
            feedbackKey.SetValue("ID", id);
            return id;
        }
        
        /// <summary>
        /// This method encrypts the feedback file sent to Synetors.  
        /// Element containing all the details of the user's system are encrypted with a public 
        /// key that is statically kept in this dll.
        /// </summary>
        public void Encrypt()
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            // Load the public key
            rsa.FromXmlString(publicRsaString);

            try
            {
                // Encrypt the "FeedbackRoot" element.
                this.EncryptHelper(this.feedbackDoc, "FeedbackRoot", "EncryptedFeedbackRoot", rsa, "IGInstallFeedbackRSAKey");

                // Save the encrypted file.
                this.feedbackDoc.Save(this.tempFeedBackFileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clear the RSA key.
                rsa.Clear();
            }
        }

        /// <summary>
        /// This method encrypts a single node from an XMLDocument
        /// </summary>
        private void EncryptHelper(XmlDocument Doc, string ElementToEncrypt, string EncryptionElementID, RSA Alg, string KeyName)
        {
            // Check the arguments.  
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (ElementToEncrypt == null)
                throw new ArgumentNullException("ElementToEncrypt");
            if (EncryptionElementID == null)
                throw new ArgumentNullException("EncryptionElementID");
            if (Alg == null)
                throw new ArgumentNullException("Alg");
            if (KeyName == null)
                throw new ArgumentNullException("KeyName");

            // Find the specified element in the XmlDocument object.
            XmlElement elementToEncrypt = Doc.GetElementsByTagName(ElementToEncrypt)[0] as XmlElement;

            // Throw an XmlException if the element was not found.
            if (elementToEncrypt == null)
            {
                throw new System.Xml.XmlException("The specified element was not found");
            }

            RijndaelManaged sessionKey = null;

            try
            {
                // Create a new Rijndael key.
                sessionKey = new RijndaelManaged();
                sessionKey.KeySize = 256;

                // Encrypt the element with the session key.
                System.Security.Cryptography.Xml.EncryptedXml eXml = new System.Security.Cryptography.Xml.EncryptedXml();

                byte[] encryptedElement = eXml.EncryptData(elementToEncrypt, sessionKey, false);

                // Create an EncryptedData object and populate it.
                System.Security.Cryptography.Xml.EncryptedData edElement = new System.Security.Cryptography.Xml.EncryptedData();
                edElement.Type = System.Security.Cryptography.Xml.EncryptedXml.XmlEncElementUrl;

                // Create an EncryptionMethod element so that the 
                // receiver knows which algorithm to use for decryption.
                edElement.Id = EncryptionElementID;
                edElement.EncryptionMethod = new System.Security.Cryptography.Xml.EncryptionMethod(System.Security.Cryptography.Xml.EncryptedXml.XmlEncAES256Url);

                // Encrypt the session key and add it to an EncryptedKey element.
                System.Security.Cryptography.Xml.EncryptedKey ek = new System.Security.Cryptography.Xml.EncryptedKey();
                byte[] encryptedKey = System.Security.Cryptography.Xml.EncryptedXml.EncryptKey(sessionKey.Key, Alg, false);

                ek.CipherData = new System.Security.Cryptography.Xml.CipherData(encryptedKey);
                ek.EncryptionMethod = new System.Security.Cryptography.Xml.EncryptionMethod(System.Security.Cryptography.Xml.EncryptedXml.XmlEncRSA15Url);

                // Add a DataReference to the EncryptedKey so that it refers
                // to the encrypted data by its Id.
                System.Security.Cryptography.Xml.DataReference dataReference = new System.Security.Cryptography.Xml.DataReference();
                dataReference.Uri = "#" + EncryptionElementID;
                ek.AddReference(dataReference);

                // Create a new KeyInfo element.
                edElement.KeyInfo = new System.Security.Cryptography.Xml.KeyInfo();

                // Add the KeyInfo element to the encryption clause
                edElement.KeyInfo.AddClause(new System.Security.Cryptography.Xml.KeyInfoEncryptedKey(ek));

                // Add the encrypted key to the package.
                // Create a new KeyInfoName element.
                System.Security.Cryptography.Xml.KeyInfoName kin = new System.Security.Cryptography.Xml.KeyInfoName();

                // Specify a key name.
                kin.Value = KeyName;

                // Add the KeyInfoName element to the 
                // EncryptedKey object.
                ek.KeyInfo.AddClause(kin);

                // Add the encrypted element data to the  
                // EncryptedData object.
                edElement.CipherData.CipherValue = encryptedElement;

                // Replace the element from the original XmlDocument
                // object with the EncryptedData element.
                System.Security.Cryptography.Xml.EncryptedXml.ReplaceElement(elementToEncrypt, edElement, false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sessionKey != null)
                    sessionKey.Clear();
            }
        }
        #endregion //Encryption Methods
    }
}
