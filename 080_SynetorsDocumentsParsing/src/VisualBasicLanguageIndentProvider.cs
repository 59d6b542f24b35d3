/*
 * Decides whether a position in VB source lies within an Interface block. A table of block
 * keywords closed by a matching End line drives a backward search from the position. The search
 * stops at the nearest such keyword, skipping member declarations. It then checks that the keyword
 * is an opening Interface and not the tail of "End Interface".
 */
using Synetors.Documents.Parsing.Outlining;
using Synetors.Documents.Parsing.Tokenization;
using System;
namespace Synetors.Documents.Parsing {
    public sealed partial class VisualBasicLanguage : LanguageBase {
        /// <summary>
        /// This class implements indent logic for VB source.
        /// </summary>
        partial class VBIndentProvider : Synetors.Documents.IndentProvider {
            /// <summary>
            /// Lowercases the keyword with the invariant culture and reports whether it opens a
            /// block closed by End; any other text yields false.
            /// </summary>
            private static bool IsEndableKeyword(string keyword) {
                switch (keyword.ToLowerInvariant()) {
                    case AddHandlerKeyword:
                    case ClassKeyword:
                    case EnumKeyword:
                    case EventKeyword:
                    case FunctionKeyword:
                    case GetKeyword:
                    case IfKeyword:
                    case InterfaceKeyword:
                    case ModuleKeyword:
                    case NamespaceKeyword:
                    case OperatorKeyword:
                    case PropertyKeyword:
                    case RaiseEventKeyword:
                    case RemoveHandlerKeyword:
                    case SelectKeyword:
                    case SetKeyword:
                    case StructureKeyword:
                    case SubKeyword:
                    case SyncLockKeyword:
                    case TryKeyword:
                    case UsingKeyword:
                    case WhileKeyword:
                    case WithKeyword:
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// For example, with "Interface IFoo" then "Sub Bar()" above the position, the search
            /// passes Sub, finds Interface with no End before it, and returns true; just after "End
            /// Interface" it returns false.
            /// </summary>
            private bool IsInsideInterfaceBlock(Token token, Synetors.Documents.SnapshotLineInfo line) {
                var foundToken = GetPreviousSignificantToken(line, token, t => {
                    // Only keyword tokens can stop the search; identifiers, punctuation and
                    // literals are passed over.
                    if (t.TerminalSymbol.LanguageElement != LanguageElement.Keyword)
                        return false;

                    var keyword = t.Text;

                    // Member keywords are passed over so that declarations between the position
                    // and the Interface line do not end the search.
                    switch (keyword.ToLowerInvariant()) {
                        case FunctionKeyword:
                        case SubKeyword:
                        case EventKeyword:
                        case PropertyKeyword:
                            return false;
                    }

                    // The nearest preceding block keyword decides the result, including the
                    // second word of an "End ..." line.
                    return IsEndableKeyword(keyword);
                });

                // If no such keyword is found, or it closes the interface ("End Interface"), the
                // position is treated as outside an interface.
                return foundToken != null && String.Equals(foundToken.Value.Text, InterfaceKeyword, StringComparison.InvariantCultureIgnoreCase)
                    && !String.Equals(EndKeyword, GetPreviousTokenKeyword(foundToken.Value, line), StringComparison.InvariantCultureIgnoreCase);
            }
        }
    }
}
