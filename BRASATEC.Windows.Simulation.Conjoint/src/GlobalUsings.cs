// BRASATEC.Application's settings and user-interaction types now stand in
// BRASATEC.Desktop.Application.Abstractions (164), under newer enum names.
global using BRASATEC.Desktop.Application.Abstractions;
// 164's where the older BRASATEC.Application (root project) repeats a name.
global using IApplicationSettings = BRASATEC.Desktop.Application.Abstractions.IApplicationSettings;
global using ISupportDirtyEvents = BRASATEC.Desktop.Application.Abstractions.ISupportDirtyEvents;
global using DirtyEventHandler = BRASATEC.Desktop.Application.Abstractions.DirtyEventHandler;
global using DirtyEventArgs = BRASATEC.Desktop.Application.Abstractions.DirtyEventArgs;
global using UserInteractionOptions = BRASATEC.Desktop.Application.Abstractions.UserInteractionOption;
global using UserInteractionImage = BRASATEC.Desktop.Application.Abstractions.UserInteractionIcon;
global using WebUpdateCheckOptions = BRASATEC.Desktop.Application.Abstractions.VersionCheckOptions;
// Helpers the program calls by simple name.
global using BRASATEC.Data.XmlSerializers.Core;
global using BRASATEC.Extensions.Core;
global using BRASATEC.Diagnostics.Core;
global using BRASATEC.Analysis.Simulation.Conjoint;
global using BRASATEC.Shared.CombinationEnumerator;
global using BRASATEC.Desktop.Wpf.Application;
global using ReverseOrderConverter = BRASATEC.Desktop.Wpf.SynetorsExtensions.ReverseOrderConverter;
global using BRASATEC.Analysis.ScenarioScript.Core;
global using BRASATEC.Files.Conjoint.LegacyLevelValuesFile.Abstractions;
global using BRASATEC.Files.Readers.Conjoint.LegacyHbu;
global using BRASATEC.Files.Readers.Conjoint.LegacyVal;
global using BRASATEC.Files.Conjoint.LegacyUtilitiesFile.Abstractions;
global using LicenseListWindow = Valletec.OpenIdAuthorization.LicenseManagement.UI.LicenseListWindow;
global using UserSignedInEvent = BRASATEC.Desktop.Licensing.Core.UserSignedInEvent;
global using UserSignedOutEvent = BRASATEC.Desktop.Licensing.Core.UserSignedOutEvent;
global using DefaultSegmentProvider = BRASATEC.Analysis.Segmentation.DefaultSegmentProvider;
global using DefaultRespondentWeightingProvider = BRASATEC.Analysis.Weighting.DefaultRespondentWeightingProvider;
global using BRASATEC.Analysis.Simulation.Conjoint.Core;
global using BRASATEC.Shared.SpecializedCollections;
global using BRASATEC.Shared.UniqueLabelManager;
// BRASATEC.Analysis.Simulation.Conjoint: the simulation engine, now 005 (abstractions) and 006 (core).
// The engine's types that the simulator uses under their own names (the older project
// interfaces, IConjointProject and IConjointExerciseInfo, are the simulator's: ConjointProject.cs).
global using IConditionalPriceInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IConditionalPriceInfo;
global using ConditionalPriceInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ConditionalPriceInfo;
global using ConditionalPriceTable = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ConditionalPriceTable;
global using IHoldoutTaskInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IHoldoutTaskInfo;
global using HoldoutTask = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.HoldoutTask;
global using IPricingInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IPricingInfo;
global using IPricingTable = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IPricingTable;
global using PricingTable = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.PricingTable;
global using PricingTableType = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.PricingTableType;
global using IProhibitedCombinationInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IProhibitedCombinationInfo;
global using ProhibitedCombination = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ProhibitedCombination;
global using AttributeLevelPair = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ProhibitedCombination.AttributeLevelPair;
global using ScenarioOption = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ScenarioOption;
global using IConjointScenario = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IConjointScenario;
global using ConjointScenarioSettings = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ConjointScenarioSettings;
global using ExternalEffectsSettings = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ExternalEffectsSettings;
global using MultiStoreSimulatorSettings = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.MultiStoreSimulatorSettings;
global using SearchEngineSettings = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SearchEngineSettings;
global using SimulationMethod = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SimulationMethod;
global using ObjectiveFunction = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ObjectiveFunction;
global using SearchAlgorithm = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SearchAlgorithm;
global using SensitivityMethod = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SensitivityMethod;
global using ShareAdjustmentMethod = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ShareAdjustmentMethod;
global using RandomizedFirstChoiceSettings = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.RandomizedFirstChoiceSettings;
global using ShareOfPreferenceSettings = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ShareOfPreferenceSettings;
global using ObjectiveLimit = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ObjectiveLimit;
global using IPricingEvaluator = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IPricingEvaluator;
global using HoldoutTaskInfo = BRASATEC.Analysis.Simulation.Conjoint.Core.HoldoutTaskInfo;
global using PricingInfo = BRASATEC.Analysis.Simulation.Conjoint.Core.PricingInfo;
global using SimulationResult = BRASATEC.Analysis.Simulation.Conjoint.Core.SimulationResult;
global using IRespondentWeightingProvider = BRASATEC.Analysis.Weighting.IRespondentWeightingProvider;
global using ISegmentationProvider = BRASATEC.Analysis.Segmentation.ISegmentationProvider;
global using UtilityType = BRASATEC.Analysis.Utilities.Abstractions.UtilityType;
global using UtilityConversionType = BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion.ConjointUtilityScalingMethod;
