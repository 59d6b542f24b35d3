// BRASATEC.Application's settings and user-interaction types now stand in
// BRASATEC.Desktop.Application.Abstractions (164), under newer enum names.
global using BRASATEC.Desktop.Application.Abstractions;
global using UserInteractionOptions = BRASATEC.Desktop.Application.Abstractions.UserInteractionOption;
global using UserInteractionImage = BRASATEC.Desktop.Application.Abstractions.UserInteractionIcon;
global using WebUpdateCheckOptions = BRASATEC.Desktop.Application.Abstractions.VersionCheckOptions;
// Helpers the program calls by simple name.
global using BRASATEC.Data.XmlSerializers.Core;
global using BRASATEC.Shared.SpecializedCollections;
global using BRASATEC.Shared.UniqueLabelManager;
