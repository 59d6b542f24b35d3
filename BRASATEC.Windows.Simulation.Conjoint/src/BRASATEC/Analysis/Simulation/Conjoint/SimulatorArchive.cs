/*
 * Builds, opens and saves simulator project archives. Create copies a project's chosen exercises,
 * utility runs, scenarios and demographics into a new archive, writes the project information last
 * and then reopens the file through Open. Open reads the project information, upgrading older
 * layouts, then the demographics, and makes one Exercise wrapper per stored exercise. The wrappers
 * and their UtilityRunManagerSource objects all edit the same loaded information object and the
 * same open archive. Adding or removing a run adds or deletes its archive entry when called, while
 * Save rewrites the demographics and the project information and commits the archive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using BRASATEC.Analysis;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;
using BRASATEC.Files.Archive;
using ProjectXml = BRASATEC.Data.XmlSerializers.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// A simulator project file (.sim): a zip archive holding the project information as XML
    /// (the SimArchiveProjectInfo layout; older layouts are upgraded on opening, see
    /// ArchiveFileConversion), each utility run as a binary utilities file and the demographics
    /// as a CSV file with their variables as XML. An open archive is the project: its exercises
    /// edit the loaded information, and Save writes it back.
    /// </summary>
    public class SimulatorArchive : IConjointProject, IDisposable
    {
        /// <summary>
        /// Entry names inside the archive; Create, Open and Save find the project information and
        /// the demographics under these names.
        /// </summary>
        private const string ProjectInfoFile = "Project.xml";
        private const string DemographicsFile = "Demographics.csv";
        private const string DemographicVariablesFile = "Demographics.xml";

        /// <summary>
        /// Stays open for the object's lifetime, because the run managers read their run files
        /// through its working paths; Dispose releases it.
        /// </summary>
        private BRASATECArchive archive;
        /// <summary>
        /// The loaded project information in the current layout. The exercise wrappers hold its
        /// exercise entries, so their edits land here, and Save serializes this object.
        /// </summary>
        private SimArchiveProjectInfo_v130 info;
        /// <summary>
        /// One wrapper per entry of info.Exercises, in the same order.
        /// </summary>
        private List<Exercise> exercises;

        private SimulatorArchive()
        {
        }

        /// <summary>
        /// Writes a project, or the named exercises, utility runs and scenarios of it, as a new
        /// archive file with the given permissions, branding and client licence, and opens it.
        /// </summary>
        public static SimulatorArchive Create(string file, IConjointProject project, IEnumerable<string> exerciselabels = null, IEnumerable<string> utilityruns = null, IEnumerable<string> scenarios = null,
            ISimulatorPermissions permissions = null, BitmapImage brandingimage = null, Color? brandingcolor = null, string clientlicense = null)
        {
            // The permissions are copied into a new manager whose setter keeps only allowed
            // levels. The branding image is stored as PNG bytes, and a missing colour becomes
            // black.
            var info = new SimArchiveProjectInfo_v130
            {
                ProjectLabel = project.ProjectLabel,
                Permissions = permissions != null ? new SimulatorPermissionsManager(permissions) : null,
                BrandingImage = brandingimage != null ? Encode(brandingimage) : null,
                BrandingColor = brandingcolor ?? Colors.Black,
                ClientLicense = clientlicense
            };
            // The project's settings are copied key by key; a null source copies nothing.
            CopySettings(project.AdditionalSettings, info.AdditionalSettings);

            // The using block closes the new archive before Open reopens the same file.
            using (var archive = BRASATECArchive.Create(file))
            {
                // A null label list means every exercise of the project. It is materialized
                // because it is read three times.
                var labels = (exerciselabels ?? project.ExerciseLabels).ToList();
                // The same run and scenario label filters apply to every exercise. WriteExercise
                // adds each run's file to the archive while it builds the entry.
                info.Exercises = labels.Select(label => WriteExercise(archive, project.GetExercise(label), utilityruns, scenarios)).ToArray();
                // The selected exercise is kept only if it was written; otherwise the first
                // written one is selected, or null when none was. Example: labels A and B with C
                // selected gives A.
                info.SelectedExerciseLabel = labels.Contains(project.SelectedExerciseLabel) ? project.SelectedExerciseLabel : labels.FirstOrDefault();
                // The flag tells Open whether the demographics entries exist.
                info.HasDemographics = WriteDemographics(archive, project.DemographicProvider);
                // The project information is written after every exercise entry, and with them the
                // run files, is complete.
                archive.AddFile(ProjectInfoFile, ProjectXml.XmlSerializer<SimArchiveProjectInfo_v130>.WriteToString(info), Encoding.UTF8, null);
                archive.Save();
            }

            // Reopening returns an object over the committed file, with the same shape as any
            // opened project.
            return Open(file);
        }

        /// <summary>
        /// Copies one exercise into a new archive entry. The local tables are kept only when they
        /// have the concrete types the XML stores; anything else, including null, is replaced by an
        /// empty table.
        /// </summary>
        private static SimArchiveProjectInfo_v130.SimArchiveExerciseInfo WriteExercise(BRASATECArchive archive, IConjointExerciseInfo exercise, IEnumerable<string> utilityruns, IEnumerable<string> scenarios)
        {
            var result = new SimArchiveProjectInfo_v130.SimArchiveExerciseInfo
            {
                Label = exercise.ExerciseLabel,
                AttributeInfo = AttributeTable.Create(exercise.AttributeInfo),
                NoneParameter = exercise.NoneParameter,
                ConditionalPriceInfo = exercise.LocalConditionalPriceInfo as ConditionalPriceInfo ?? new ConditionalPriceInfo(),
                PricingInfo = exercise.PricingInfo as PricingInfo ?? new PricingInfo(),
                HoldoutTasks = exercise.LocalHoldoutTaskInfo as HoldoutTaskInfo ?? new HoldoutTaskInfo(),
                Prohibitions = exercise.LocalProhibitionInfo as ProhibitionsManager ?? new ProhibitionsManager(),
                Scenarios = (exercise.Scenarios ?? Enumerable.Empty<ConjointScenario>()).Where(s => scenarios == null || scenarios.Contains(s.Label)).ToArray(),
                AdditionalSettings = new SerializableDictionary<string, string>(),
                UtilityRuns = new SimArchiveUtilityRunInfo[0]
            };
            CopySettings(exercise.AdditionalSettings, result.AdditionalSettings);

            // This manager writes each run as a file in the archive and appends its entry to
            // result.UtilityRuns.
            var runs = new UtilityRunManagerSource(archive, result);
            // The label list is copied before the loop, so iteration does not depend on the source
            // manager while runs are fetched.
            foreach (var label in exercise.UtilityManager.RunLabels.Where(l => utilityruns == null || utilityruns.Contains(l)).ToList())
            {
                // Each run is fetched from the source and disposed once copied. For the archive's
                // own manager this closes the file that GetRun opened.
                using (var run = exercise.UtilityManager.GetRun(label))
                {
                    runs.Add(run, label);
                }
            }
            // The selected run is kept if it was copied; otherwise the first copied run is
            // selected, or null when none was.
            result.SelectedUtilityRun = runs.RunLabels.Contains(exercise.UtilityManager.SelectedUtilityRun) ? exercise.UtilityManager.SelectedUtilityRun : runs.RunLabels.FirstOrDefault();
            return result;
        }

        /// <summary>
        /// Overwrites target entries that have the same key and leaves the other target entries as
        /// they are.
        /// </summary>
        private static void CopySettings(IDictionary<string, string> source, IDictionary<string, string> target)
        {
            if (source != null)
            {
                foreach (var setting in source)
                {
                    target[setting.Key] = setting.Value;
                }
            }
        }

        /// <summary>
        /// Writes nothing and returns false when there is no provider or it has no variables.
        /// Otherwise it writes the variables as XML and the data as CSV. The invariant culture
        /// keeps numbers readable on machines with any culture.
        /// </summary>
        private static bool WriteDemographics(BRASATECArchive archive, IDemographicProvider demographics)
        {
            if (demographics == null || !demographics.DemographicVariables.Any())
            {
                return false;
            }

            archive.AddFile(DemographicVariablesFile, ProjectXml.XmlSerializer<DemographicVariable[]>.WriteToString(demographics.DemographicVariables.ToArray()), Encoding.UTF8, null);
            // The CSV writer needs a file path, so it writes a temporary file. Its text is copied
            // into the archive, and the finally block deletes the file even when writing fails.
            var temp = Path.GetTempFileName();
            try
            {
                CSVDemographicProvider.Write(demographics, temp, CultureInfo.InvariantCulture);
                archive.AddFile(DemographicsFile, File.ReadAllText(temp, Encoding.UTF8), Encoding.UTF8, null);
            }
            finally
            {
                File.Delete(temp);
            }

            return true;
        }

        /// <summary>
        /// Opens an archive file; a project saved in an older layout (1.0.0, 1.0.1, 1.2.0) is
        /// upgraded to the current one, and is written in it on the next Save.
        /// </summary>
        public static SimulatorArchive Open(string file)
        {
            // If anything fails after the archive is opened, the catch block closes it and
            // rethrows, so a failed Open leaves no archive open.
            var archive = BRASATECArchive.Open(file);
            try
            {
                var result = new SimulatorArchive { archive = archive, info = ReadProjectInfo(archive.ExtractFile(ProjectInfoFile)) };
                if (result.info.HasDemographics)
                {
                    var variables = ProjectXml.XmlSerializer<DemographicVariable[]>.ReadFromString(archive.ExtractFile(DemographicVariablesFile));
                    // The CSV is read from the archive's working copy with the same invariant
                    // culture and the variables it was written with.
                    result.DemographicProvider = CSVDemographicProvider.Open(archive.GetWorkingPath(DemographicsFile), CultureInfo.InvariantCulture, variables);
                }
                else
                {
                    // Without stored demographics the provider comes from
                    // BasicDemographicProvider.CreateNew. Save writes demographics later only if
                    // that provider has variables.
                    result.DemographicProvider = BasicDemographicProvider.CreateNew(null);
                }

                // Each wrapper shares the open archive. Its constructor fills in any missing parts
                // of the entry, so data from older layouts gets empty tables.
                result.exercises = result.info.Exercises.Select(x => new Exercise(archive, x)).ToList();
                return result;
            }
            catch
            {
                archive.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The layout is told by the XML root, which XmlSerializer names after the class.
        /// </summary>
        private static SimArchiveProjectInfo_v130 ReadProjectInfo(string xml)
        {
            // The XML root name picks the deserializer, and older layouts are converted to the
            // current class by cast. Example: the root SimArchiveProjectInfo_v120 is read as that
            // class and then converted. An unknown root throws.
            switch (XDocument.Parse(xml).Root.Name.LocalName)
            {
                case nameof(SimArchiveProjectInfo_v100):
                    return (SimArchiveProjectInfo_v130)ProjectXml.XmlSerializer<SimArchiveProjectInfo_v100>.ReadFromString(xml);
                case nameof(SimArchiveProjectInfo_v101):
                    return (SimArchiveProjectInfo_v130)ProjectXml.XmlSerializer<SimArchiveProjectInfo_v101>.ReadFromString(xml);
                case nameof(SimArchiveProjectInfo_v120):
                    return (SimArchiveProjectInfo_v130)ProjectXml.XmlSerializer<SimArchiveProjectInfo_v120>.ReadFromString(xml);
                case nameof(SimArchiveProjectInfo_v130):
                    return ProjectXml.XmlSerializer<SimArchiveProjectInfo_v130>.ReadFromString(xml);
                default:
                    throw new Exception("The file is not a simulator project or was saved by a newer version.");
            }
        }

        /// <summary>
        /// Writes the project information, with the exercises' scenarios and selected runs, and the
        /// demographics back to the archive file.
        /// </summary>
        public void Save()
        {
            // The old demographics entries are deleted first, so a project whose demographics now
            // have no variables keeps none in the archive.
            foreach (var name in new[] { DemographicsFile, DemographicVariablesFile }.Where(n => archive.FileList.Contains(n)))
            {
                archive.DeleteFile(name, null);
            }
            // The flag is updated to match what was just written, so the next Open reads exactly
            // these entries.
            info.HasDemographics = WriteDemographics(archive, DemographicProvider);
            // Utility runs are not written here, because Add and Remove already changed their
            // entries.
            archive.AddFile(ProjectInfoFile, ProjectXml.XmlSerializer<SimArchiveProjectInfo_v130>.WriteToString(info), Encoding.UTF8, null);
            archive.Save();
        }

        public void Dispose()
        {
            // The null-conditional call and the reset make a second Dispose do nothing.
            archive?.Dispose();
            archive = null;
        }

        /// <summary>
        /// Encodes the image as a single-frame PNG; the returned bytes are what the project
        /// information stores.
        /// </summary>
        private static byte[] Encode(BitmapSource image)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        public BitmapImage BrandingImage
        {
            get
            {
                if (info.BrandingImage == null)
                {
                    return null;
                }

                // A new image is decoded on each get. OnLoad reads the whole stream during
                // EndInit, so the image does not depend on the stream afterwards.
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = new MemoryStream(info.BrandingImage);
                image.EndInit();
                return image;
            }
        }

        public Color BrandingColor
        {
            get { return info.BrandingColor; }
        }

        public string ClientLicense
        {
            get { return info.ClientLicense; }
        }

        public ISimulatorPermissions Permissions
        {
            get { return info.Permissions; }
        }

        public string ProjectLabel
        {
            get { return info.ProjectLabel; }
            set { info.ProjectLabel = value; }
        }

        /// <summary>
        /// Set only by Open, from the archive's demographics or a basic provider.
        /// </summary>
        public IDemographicProvider DemographicProvider { get; private set; }

        public int ExerciseCount
        {
            get { return exercises.Count; }
        }

        public IEnumerable<string> ExerciseLabels
        {
            // Returns a copied list of labels in stored order, so callers cannot change the
            // exercise list through it.
            get { return exercises.Select(x => x.ExerciseLabel).ToList(); }
        }

        public string SelectedExerciseLabel
        {
            get { return info.SelectedExerciseLabel; }
            set { info.SelectedExerciseLabel = value; }
        }

        public IConjointExerciseInfo GetExercise(string label)
        {
            // Returns the first exercise with that label, or null if there is none.
            return exercises.FirstOrDefault(x => x.ExerciseLabel == label);
        }

        public IConjointExerciseInfo GetExercise(int idx)
        {
            return exercises[idx];
        }

        /// <summary>
        /// This is the dictionary that Save serializes, so edits made through the interface are
        /// saved.
        /// </summary>
        SerializableDictionary<string, string> IConjointProject.AdditionalSettings
        {
            get { return info.AdditionalSettings; }
        }

        /// <summary>
        /// An exercise of the archive; its conditional prices, holdout tasks and prohibitions are
        /// the exercise's own (local) ones, as in a project made from a utility file.
        /// </summary>
        private class Exercise : IConjointExerciseInfo
        {
            /// <summary>
            /// Shared with the archive's project information, so changes to scenarios and to the
            /// selected run reach Save.
            /// </summary>
            private readonly SimArchiveProjectInfo_v130.SimArchiveExerciseInfo info;
            /// <summary>
            /// Kept outside info and starts empty; ProhibitionInfo returns it, and Save does not
            /// write it.
            /// </summary>
            private readonly ProhibitionsManager prohibitions = new ProhibitionsManager();

            public Exercise(BRASATECArchive archive, SimArchiveProjectInfo_v130.SimArchiveExerciseInfo info)
            {
                this.info = info;
                // Null parts are replaced with empty objects, so the getters return objects and
                // the run manager can read UtilityRuns.Length.
                info.AttributeInfo = info.AttributeInfo ?? new AttributeTable();
                info.ConditionalPriceInfo = info.ConditionalPriceInfo ?? new ConditionalPriceInfo();
                info.PricingInfo = info.PricingInfo ?? new PricingInfo();
                info.HoldoutTasks = info.HoldoutTasks ?? new HoldoutTaskInfo();
                info.Prohibitions = info.Prohibitions ?? new ProhibitionsManager();
                info.UtilityRuns = info.UtilityRuns ?? new SimArchiveUtilityRunInfo[0];
                info.AdditionalSettings = info.AdditionalSettings ?? new SerializableDictionary<string, string>();
                UtilityManager = new UtilityRunManagerSource(archive, info);
            }

            public string ExerciseLabel
            {
                get { return info.Label; }
            }

            public IAttributeInfo AttributeInfo
            {
                get { return info.AttributeInfo; }
            }

            public bool NoneParameter
            {
                get { return info.NoneParameter; }
            }

            public IConditionalPriceInfo ConditionalPriceInfo
            {
                // The non-local conditional prices and holdout tasks are null. The archive keeps
                // only the exercise's local ones, which WriteExercise reads.
                get { return null; }
            }

            public IConditionalPriceInfo LocalConditionalPriceInfo
            {
                get { return info.ConditionalPriceInfo; }
            }

            public IPricingInfo PricingInfo
            {
                get { return info.PricingInfo; }
            }

            public IHoldoutTaskInfo HoldoutTaskInfo
            {
                get { return null; }
            }

            public IHoldoutTaskInfo LocalHoldoutTaskInfo
            {
                get { return info.HoldoutTasks; }
            }

            public IProhibitedCombinationInfo ProhibitionInfo
            {
                get { return prohibitions; }
            }

            public IProhibitedCombinationInfo LocalProhibitionInfo
            {
                get { return info.Prohibitions; }
            }

            public IUtilityRunManager UtilityManager { get; private set; }

            public IEnumerable<ConjointScenario> Scenarios
            {
                get { return info.Scenarios; }
                // Stores an array copy of the sequence; a null value stores null.
                set { info.Scenarios = value?.ToArray(); }
            }

            SerializableDictionary<string, string> IConjointExerciseInfo.AdditionalSettings
            {
                get { return info.AdditionalSettings; }
            }
        }

        /// <summary>
        /// The utility runs of an archive's exercise: each a binary utilities file in the archive,
        /// opened anew by GetRun (the caller disposes it).
        /// </summary>
        public class UtilityRunManagerSource : IUtilityRunManager
        {
            /// <summary>
            /// The exercise entry's UtilityRuns array lists, for each run, its label, its utility
            /// type and its file name inside this archive.
            /// </summary>
            private readonly BRASATECArchive archive;
            private readonly SimArchiveProjectInfo_v130.SimArchiveExerciseInfo exercise;

            internal UtilityRunManagerSource(BRASATECArchive archive, SimArchiveProjectInfo_v130.SimArchiveExerciseInfo exercise)
            {
                this.archive = archive;
                this.exercise = exercise;
            }

            public int RunCount
            {
                get { return exercise.UtilityRuns.Length; }
            }

            public IEnumerable<string> RunLabels
            {
                get { return exercise.UtilityRuns.Select(r => r.Label).ToList(); }
            }

            public string SelectedUtilityRun
            {
                get { return exercise.SelectedUtilityRun; }
                set { exercise.SelectedUtilityRun = value; }
            }

            public IUtilityDataProvider GetRun(string label)
            {
                var run = exercise.UtilityRuns.FirstOrDefault(r => r.Label == label);
                // Looks up the first entry with the label and opens its file each time it is
                // called, so every call returns a separate provider. An unknown label gives null.
                return run != null ? UtilityFileDataProvider.Open(archive.GetWorkingPath(run.File), run.Type) : null;
            }

            public IUtilityDataProvider GetRun(int idx)
            {
                // The index follows the array order, which is the order in which runs were added,
                // since Add appends.
                return GetRun(exercise.UtilityRuns[idx].Label);
            }

            /// <summary>
            /// Stores a run under a label, replacing a run of the same label.
            /// </summary>
            public void Add(IUtilityDataProvider run, string label)
            {
                // Replaces a run with the same label: Remove deletes its file and entry, and the
                // new run is appended at the end. If that label was selected, Remove moves the
                // selection to the first remaining run, and Add does not set it back.
                Remove(label);
                // The GUID in the "N" format is 32 hex digits without hyphens, which gives each
                // run file its own name, even when a label is replaced.
                var file = "Run" + Guid.NewGuid().ToString("N") + ".dat";
                // The run is written to a temporary file in the binary utilities format and copied
                // into the archive. The finally block deletes the temporary file even when writing
                // fails.
                var temp = Path.GetTempFileName();
                try
                {
                    UtilityFileDataProvider.Create(temp, run);
                    archive.AddFile(temp, file, null);
                }
                finally
                {
                    File.Delete(temp);
                }
                // The entry is appended by building a new array. The stored type lets GetRun open
                // the file the way it was written.
                exercise.UtilityRuns = exercise.UtilityRuns.Concat(new[] { new SimArchiveUtilityRunInfo { Label = label, Type = run.UtilityType, File = file } }).ToArray();
            }

            public void Remove(string label)
            {
                // An unknown label changes nothing.
                var run = exercise.UtilityRuns.FirstOrDefault(r => r.Label == label);
                if (run != null)
                {
                    archive.DeleteFile(run.File, null);
                    exercise.UtilityRuns = exercise.UtilityRuns.Where(r => r != run).ToArray();
                    if (exercise.SelectedUtilityRun == label)
                    {
                        // The selection moves to the first remaining run, or to null when none is
                        // left.
                        exercise.SelectedUtilityRun = exercise.UtilityRuns.Select(r => r.Label).FirstOrDefault();
                    }
                }
            }
        }
    }
}
