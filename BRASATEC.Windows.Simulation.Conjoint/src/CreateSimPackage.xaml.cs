/*
 * Drives a five-step wizard that gathers options for a client simulator package. The options are
 * which utility runs and scenarios to include, permission levels, and a branding image whose most
 * common colour becomes the branding colour. Create fills the lists from a ProjectViewModel, with
 * every run and scenario preselected and each non-fixed permission at the manager's current level.
 * Back and Next move SelectedTabIndex within the tabs. Finish is enabled only while CanFinishTab
 * passes; it then asks for a .sim path, stores it in PackageFileName and sets Success before
 * closing the window passed as command parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using BRASATEC.Desktop.Wpf.Application;
using System.Windows.Media.Imaging;
using BRASATEC.Analysis.Simulation.Conjoint;
using System.Windows.Media;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class CreateSimPackageViewModel : ViewModelBase
    {
        /// <summary>
        /// Tab indexes run from 0 to MaxTabs - 1, that is 0 to 4.
        /// </summary>
        private const int MaxTabs = 5;

        private ProjectViewModel projectvm;

        public bool Success { get; private set; }

        private CreateSimPackageViewModel()
        {
            BackCommand = new BasicCommand(BackTab, CanBackTab);
            NextCommand = new BasicCommand(NextTab, CanNextTab);
            FinishCommand = new BasicCommand(FinishTab, CanFinishTab);
            CancelCommand = new BasicCommand(CancelWindow);
            ChooseBrandingImageCommand = new BasicCommand(ChooseBrandingImage);
        }

        public static CreateSimPackageViewModel Create(ProjectViewModel projectvm)
        {
            CreateSimPackageViewModel result = new CreateSimPackageViewModel();
            result.projectvm = projectvm;
            // Set to false at creation, so a window closed without Finish or Cancel does not
            // report success. Only FinishTab sets it to true.
            result.Success = false;

            result.UtilityRuns = new System.Collections.ObjectModel.ObservableCollection<SelectableItem>();
            foreach (string utilityrun in projectvm.UtilityRunLabels)
                result.UtilityRuns.Add(new SelectableItem(utilityrun));

            result.Scenarios = new System.Collections.ObjectModel.ObservableCollection<SelectableItem>();
            foreach (ScenarioViewModel scenario in projectvm.Scenarios)
                result.Scenarios.Add(new SelectableItem(scenario.Label));

            result.Permissions = new System.Collections.ObjectModel.ObservableCollection<PermissionItem>();
            // Permissions the manager lists as fixed are left out of the editable list; each other
            // one gets its allowed levels and current level.
            foreach (SimulatorPermission permission in Enum.GetValues(typeof(SimulatorPermission)).Cast<SimulatorPermission>())
                if (!result.PermissionsManager.FixedPermissions.Contains(permission))
                    result.Permissions.Add(new PermissionItem(permission, result.PermissionsManager.GetAllowedLevels(permission), result.PermissionsManager[permission]));

            return result;
        }

        /// <summary>
        /// Plain properties without change notification; items start checked so everything is
        /// included by default.
        /// </summary>
        public class SelectableItem
        {
            public bool IsChecked { get; set; }
            public string Label { get; private set; }
            public SelectableItem(string label)
            {
                IsChecked = true;
                Label = label;
            }
        }

        public class PermissionItem
        {
            public SimulatorPermission Permission { get; private set; }
            /// <summary>
            /// Levels are held as description strings for the view, so Level holds a description,
            /// not a PermissionLevel value.
            /// </summary>
            public string[] AvailableLevels { get; private set; }
            public string Level { set; get; }
            public string Description { get { return this.Permission.ToDescription(); } }

            public PermissionItem(SimulatorPermission permission, IEnumerable<PermissionLevel> availablelevels, PermissionLevel level)
            {
                Permission = permission;
                AvailableLevels = availablelevels.Select(x => x.ToDescription()).ToArray();
                Level = level.ToDescription();
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SelectableItem> UtilityRuns { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<SelectableItem> Scenarios { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<PermissionItem> Permissions { get; set; }

        /// <summary>
        /// Initialised with the field, before the constructor body runs, so Create can query it
        /// right after construction.
        /// </summary>
        private SimulatorPermissionsManager PermissionsManager = new SimulatorPermissionsManager();
        
        public BasicCommand ChooseBrandingImageCommand { get; private set; }

        private string brandingimagefile = string.Empty;
        public string BrandingImageFile
        {
            get { return brandingimagefile; }
            set
            {
                brandingimagefile = value;
                RaisePropertyChanged("BrandingImageFile");
            }
        }

        /// <summary>
        /// Any exception, such as an unreadable image, is shown in a message box. BrandingImageFile
        /// is set before decoding, so after a failure it names the new file while BrandingImage and
        /// BrandingColor keep their old values.
        /// </summary>
        private void ChooseBrandingImage(object parameter)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Select Image";
                ofd.DefaultExt = ".jpg";
                ofd.Filter = "Image Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp";

                if (ofd.ShowDialog() == true)
                {
                    BrandingImageFile = ofd.FileName;
                    RaisePropertyChanged("BrandingImageFile");
                    
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    // OnLoad reads the whole image into memory at EndInit, so the file is not kept
                    // open afterwards.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.UriSource = new Uri(ofd.FileName, UriKind.Absolute);
                    bi.EndInit();
                    BrandingImage = bi;
                    RaisePropertyChanged("BrandingImage");

                    BrandingColor = EstimateBackgroundColor(BrandingImage);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Select Branding Image", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public BitmapImage BrandingImage { get; private set; }

        private Color brandingcolor = Colors.Black;
        public Color BrandingColor
        {
            get { return brandingcolor; }
            set
            {
                brandingcolor = value;
                RaisePropertyChanged("BrandingColor");
                RaisePropertyChanged("BrandingColorBrush");
            }
        }

        public System.Windows.Media.Brush BrandingColorBrush { get { return new System.Windows.Media.SolidColorBrush(brandingcolor); } }

        /// <summary>
        /// Returns the most frequent colour among pixels with alpha above 10, reading each pixel's
        /// four bytes in blue, green, red, alpha order. Any other pixel depth, or an image with no
        /// such pixel, gives black.
        /// </summary>
        private Color EstimateBackgroundColor(BitmapSource source)
        {
            if (source.Format.BitsPerPixel != 32)
                return Colors.Black;

            Size size = new Size(source.PixelWidth, source.PixelHeight);
            // At 32 bits both sizes come to four bytes a pixel: a 100 by 50 image gives a stride
            // of (100 * 32 + 7) / 8 = 400 and a buffer of 20,000 bytes.
            int memsize = (int)(size.Width * size.Height * (source.Format.BitsPerPixel / 8));
            int stride = ((int)size.Width * source.Format.BitsPerPixel + 7) / 8;
            byte[] s_img = new byte[memsize];
            source.CopyPixels(s_img, stride, 0);

            var colorcount = new Dictionary<Color, int>();
            for (int y = 0; y < size.Height; y++)
                for (int x = 0; x < size.Width; x++)
                {
                    int start = (int)(y * size.Width + x) * 4;
                    // Pixels with alpha of 10 or less count as transparent and are skipped.
                    if (s_img[start + 3] > 10)
                    {
                        Color color = Color.FromArgb(s_img[start + 3], s_img[start + 2], s_img[start + 1], s_img[start]);
                        if (!colorcount.ContainsKey(color))
                            colorcount[color] = 1;
                        else
                            colorcount[color]++;
                    } 
                }

            if (colorcount.Count == 0)
                return Colors.Black;

            // The strict comparison keeps the right-hand pair on a tie, so among equal counts the
            // one enumerated later wins.
            return colorcount.Aggregate((l, r) => (l.Value > r.Value) ? l : r).Key;
        }

        public BasicCommand BackCommand { get; private set; }

        private void BackTab(object parameter)
        {
            // Repeats the CanBackTab rule so the index cannot go below 0 even when called
            // directly.
            if (SelectedTabIndex > 0)
                SelectedTabIndex--;
        }

        private bool CanBackTab(object parameter)
        {
            return SelectedTabIndex > 0;
        }

        public BasicCommand NextCommand { get; private set; }
 
        private void NextTab(object parameter)
        {
            if (SelectedTabIndex < MaxTabs - 1)
                SelectedTabIndex++;
        }

        private bool CanNextTab(object parameter)
        {
            return SelectedTabIndex < MaxTabs - 1;
        }

        private int selectedtabindex = 0;
        public int SelectedTabIndex
        {
            get { return selectedtabindex; }
            // No range check here; only Back and Next keep the index inside the tabs.
            set 
            {
                selectedtabindex = value;
                RaisePropertyChanged("SelectedTabIndex");
            }
        }

        public BasicCommand FinishCommand { get; private set; }

        /// <summary>
        /// A cancelled save dialog returns with nothing changed and the window open. The file name
        /// is stored before the window check, so a parameter that is not a Window throws with
        /// PackageFileName set and Success still false.
        /// </summary>
        private void FinishTab(object parameter)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Project";
            sfd.DefaultExt = ".sim";
            sfd.Filter = SimulatorApp.SaveFileFilter;
            sfd.FileName = "Client Simulator.sim";

            if (sfd.ShowDialog() == true)
                PackageFileName = sfd.FileName;
            else
                return;

            Window w = parameter as Window;
            if (!(parameter is Window))
                throw new Exception("Unable to close window.");

            Success = true;
            w.Close();
        }

        private bool CanFinishTab(object parameter)
        {
            // Cleared first so the message names the first failing rule, checked in the order
            // licence, utility runs, scenarios; when all pass it stays empty and true is returned.
            ErrorText = string.Empty;

            if (!LicensingHelpers.IsLicensedProduct("CLIENTSIMBLDRS"))
            {
                ErrorText = "A valid license to create packages is required to continue.";
                return false;
            }
            if (UtilityRuns.Count == 0 || !UtilityRuns.Any(x => x.IsChecked))
            {
                ErrorText = "At least one utility run must be selected.";
                return false;
            }
            if (Scenarios.Count == 0 || !Scenarios.Any(x => x.IsChecked))
            {
                ErrorText = "At least one scenario must be selected.";
                return false;
            }

            return string.IsNullOrEmpty(ErrorText);
        }

        private string errortext = string.Empty;
        public string ErrorText
        {
            get { return errortext; }
            private set
            {
                errortext = value;
                RaisePropertyChanged("ErrorText");
            }
        }

        public string PackageFileName { get; private set; }

        public BasicCommand CancelCommand { get; private set; }

        /// <summary>
        /// A parameter that is not a Window throws here rather than being ignored.
        /// </summary>
        private void CancelWindow(object parameter)
        {
            Window w = parameter as Window;
            if (!(parameter is Window))
                throw new Exception("Unable to close window.");

            Success = false;
            w.Close();
        }
    }
}
