// The code-generator markers (System.Runtime.CompilerServices) stand on types and members of
// files that do not import their namespace; the original build imported it for every file.
global using System.Runtime.CompilerServices;
// SyncableObservableCollection (Synetors.Collections) is the base of the description collections
// in DataSource, which name it without that namespace.
global using Synetors.Collections;
// Generated description modules in other namespaces name the registry types of
// Synetors.Controls.Description (TypeDescriptionContext) without importing it.
global using Synetors.Controls.Description;
