// The code-generator markers (System.Runtime.CompilerServices) stand on types of files that do
// not import their namespace; the original build imported it for every file.
global using System.Runtime.CompilerServices;
