/*
 * Helpers for document text. They measure the indent column of leading whitespace, list the text
 * changes between two snapshots of one document, map a newline setting to its characters, look up
 * resource strings, shorten text for display and test for newline or tab text.
 * EnumerateTextChanges starts at the older snapshot's version and follows NextVersion up to the
 * newer one's version number, yielding each version's Changes in order or in reverse.
 */
namespace Synetors.Documents
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Synetors.SyntaxParsing;

    internal class TextDocumentUtilities
    {
        /// <summary>
        /// Because of the Conditional attribute, calls compile only where DEBUG is defined, and the
        /// body does nothing.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void DebugFail(string message)
        {
        }

        internal static int CalculateIndentColumn(string text, int tabExtent)
        {
            int indent = 0;

            for (int i = 0, textLength = text.Length; i < textLength; ++i)
            {
                char ch = text[i];
                switch (ch)
                {
                    case '\t':
                        // The tab moves the indent to the next multiple of tabExtent, so tabExtent
                        // must be positive. With tabExtent 4, indent 2 becomes 4 and indent 4
                        // becomes 8.
                        indent += (tabExtent - (indent % tabExtent));
                        break;

                    case ' ':
                        ++indent;
                        break;

                    default:
                        // Counting stops at the first character that is not a space or tab. For "
                        // \tx" with tabExtent 4, the steps give 1, 2 and then 4, and 4 is
                        // returned.
                        return indent;
                }
            }

            return indent;
        }

        /// <summary>
        /// As an iterator, this runs nothing, including the argument checks, until the first
        /// MoveNext.
        /// </summary>
        internal static IEnumerable<TextChange> EnumerateTextChanges(TextDocumentSnapshot source, TextDocumentSnapshot target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // Equal snapshots yield no changes.
            if (source != target)
            {
                // make sure these snapshots are for the same document...
                if (!source.IsCompatibleWith(target))
                {
                    throw new ArgumentException(GetString("NotPredecessorOrSuccessorSnapshot"));
                }

                // figure out which version is the successor and which one is the predecessor...
                bool targetIsPredecessor = target.IsPredecessor(source);
                TextDocumentSnapshot successor = (targetIsPredecessor ? source : target);
                TextDocumentSnapshot predecessor = (targetIsPredecessor ? target : source);

                // now, collect all versions that we need to look at...
                TextDocumentVersion version = predecessor.Version;
                int successorVersionNumber = successor.Version.VersionNumber;
                List<TextDocumentVersion> versionsToProcess = new List<TextDocumentVersion>();
                // The successor's own version is left out, because each version's Changes lead
                // from it to the next one. The loop also stops if the chain ends first.
                while (version != null && version.VersionNumber != successorVersionNumber)
                {
                    versionsToProcess.Add(version);
                    version = version.NextVersion;
                }

                // enumerate all changes...
                int versionCount = versionsToProcess.Count;
                // When the target is the older snapshot, the versions and the changes within each
                // are both walked newest first. For versions v0 and v1 with two changes each, this
                // yields v1c1, v1c0, v0c1, v0c0.
                int step = (targetIsPredecessor ? -1 : 1);
                int i = (targetIsPredecessor ? versionCount - 1 : 0);
                int stopAtVersion = (targetIsPredecessor ? -1 : versionCount);
                while (i != stopAtVersion)
                {
                    IList<TextChange> changes = versionsToProcess[i].Changes;
                    int changeCount = changes.Count;
                    int j = (targetIsPredecessor ? changeCount - 1 : 0);
                    int stopAtChange = (targetIsPredecessor ? -1 : changeCount);
                    while (j != stopAtChange)
                    {
                        yield return changes[j];
                        j += step;
                    }

                    i += step;
                }
            }
        }

        internal static string GetNewLineChars(NewLineSequence newLineSequence)
        {
            switch (newLineSequence)
            {
                case NewLineSequence.EnvironmentNewLine:
                    return Environment.NewLine;

                case NewLineSequence.CarriageReturn:
                    return "\r";

                case NewLineSequence.LineFeed:
                    return "\n";

                default:
                    // Any value not matched above, including other enum values, gives carriage
                    // return plus line feed.
                    return "\r\n";
            }
        }

        internal static string GetString(string name)
        {
            return GetString(name, null);
        }

        internal static string GetString(string name, params object[] args)
        {
            return global::SR.GetString(name, args);
        }

        internal static string GetTruncatedDescription(string text)
        {
            // Text up to 12 characters comes back whole. Longer text keeps its first 10 characters
            // plus "...", so a 20-character text becomes 13 characters.
            if (text == null || text.Length < 13)
            {
                return text;
            }

            return (text.Substring(0, 10) + "...");
        }

        internal static bool IsNewLine(string text)
        {
            if (text == null)
            {
                return false;
            }
            switch (text.Length)
            {
                case 1:
                    return IsNewLineChar(text[0]);

                case 2:
                    // Only "\r\n" counts as a two-character newline, so "\n\r" returns false.
                    return (text[0] == '\r' && text[1] == '\n');
            }
            return false;
        }

        internal static bool IsNewLineChar(char chr)
        {
            return (chr == '\n' || chr == '\r');
        }

        internal static bool IsTab(string text)
        {
            if (text == null || text.Length != 1)
            {
                return false;
            }

            return (text[0] == '\t');
        }
    }
}
