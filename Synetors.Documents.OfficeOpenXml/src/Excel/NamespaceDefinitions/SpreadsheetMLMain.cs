/*
 * Reads and writes the attributes of a group of SpreadsheetML elements, from metadataType and
 * numFmt to header and footer text, OLE items and links, outline settings and page margins,
 * through static Read and Write pairs. Most readers run while the part manager's XmlReadManager is
 * on the element, set each out value to a default, then switch on each attribute's strict
 * qualified name. Writers open the element and add attributes, and none of them ends it. Each
 * writer's default parameters mirror its reader's fallbacks, and a value equal to that fallback is
 * usually left out, so it reads back unchanged.
 */
using System.Diagnostics;
using System.Globalization;

using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        #region ReadMetadataTypeElement

        /// <summary>
        /// Every out value starts at the default this reader assumes for an absent attribute: false
        /// for each flag and null for the version and the name. Only attributes present on the
        /// element overwrite these defaults.
        /// </summary>
        public static void ReadMetadataTypeElement(XmlPartManagerBase partManager, 
            out bool adjustValue, out bool assignValue, out bool cellMetaValue, out bool clearAllValue, out bool clearCommentsValue, out bool clearContentsValue, out bool clearFormatsValue, out bool coerceValue, out bool copyValue, out bool deleteValue, out bool editValue, out bool ghostColValue, out bool ghostRowValue, out bool mergeValue, out uint? minSupportedVersionValue, out string nameValue, out bool pasteAllValue, out bool pasteBordersValue, out bool pasteColWidthsValue, out bool pasteCommentsValue, out bool pasteDataValidationValue, out bool pasteFormatsValue, out bool pasteFormulasValue, out bool pasteNumberFormatsValue, out bool pasteValuesValue, out bool rowColShiftValue, out bool splitAllValue, out bool splitFirstValue)
        {
            // Every out parameter must be assigned before the method can return, so all of them
            // get their fallback here, before any attribute is looked at. An element whose
            // attributes are all unrecognized, or that has none, therefore returns exactly these
            // values, and the loop below only ever replaces a fallback with a parsed value.
            adjustValue = false;
            assignValue = false;
            cellMetaValue = false;
            clearAllValue = false;
            clearCommentsValue = false;
            clearContentsValue = false;
            clearFormatsValue = false;
            coerceValue = false;
            copyValue = false;
            deleteValue = false;
            editValue = false;
            ghostColValue = false;
            ghostRowValue = false;
            mergeValue = false;
            // The version is a nullable uint so that a missing attribute stays distinct from an
            // explicit version of 0; the writer keeps the two apart too, since it skips the
            // attribute only for null and writes 0 as "0".
            minSupportedVersionValue = null;
            // null marks the name as missing; any name attribute that is present replaces it with
            // its text, even when that text has no characters.
            nameValue = null;
            pasteAllValue = false;
            pasteBordersValue = false;
            pasteColWidthsValue = false;
            pasteCommentsValue = false;
            pasteDataValidationValue = false;
            pasteFormatsValue = false;
            pasteFormulasValue = false;
            pasteNumberFormatsValue = false;
            pasteValuesValue = false;
            rowColShiftValue = false;
            splitAllValue = false;
            splitFirstValue = false;

            // Each matched attribute simply assigns its own out value and nothing else, so the
            // outputs do not depend on attribute order, and if one name were seen twice the value
            // met last would win. Attributes matched by no case change nothing.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attributeValue.AttributeName;

                // Attribute names are matched in their strict-namespace form, so each case label
                // is the strict qualified name.
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case adjust_Attribute:
                        // Every flag case goes through ST_OnOff.ParseBool, so which spellings read
                        // as true or false, and what happens on text it cannot read, is settled in
                        // that one helper for all flags alike. For example, an element whose only
                        // attribute is adjust with a true value yields adjustValue true and leaves
                        // the other twenty-five flags false.
                        adjustValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case assign_Attribute:
                        assignValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case cellMeta_Attribute:
                        cellMetaValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case clearAll_Attribute:
                        clearAllValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case clearComments_Attribute:
                        clearCommentsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case clearContents_Attribute:
                        clearContentsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case clearFormats_Attribute:
                        clearFormatsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case coerce_Attribute:
                        coerceValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case copy_Attribute:
                        copyValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case delete_Attribute:
                        deleteValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case edit_Attribute:
                        editValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case ghostCol_Attribute:
                        ghostColValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case ghostRow_Attribute:
                        ghostRowValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case merge_Attribute:
                        mergeValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case minSupportedVersion_Attribute:
                        // The version is parsed with the invariant culture, so digits never depend
                        // on the machine's locale. Text that is not a number, or is outside the
                        // uint range, makes Parse throw.
                        minSupportedVersionValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case name_Attribute:
                        // The name is copied as raw text with no parsing, trimming or checks; only
                        // an absent attribute leaves it null.
                        nameValue = attributeValue.Value;
                        break;
                    case pasteAll_Attribute:
                        pasteAllValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteBorders_Attribute:
                        pasteBordersValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteColWidths_Attribute:
                        pasteColWidthsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteComments_Attribute:
                        pasteCommentsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteDataValidation_Attribute:
                        pasteDataValidationValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteFormats_Attribute:
                        pasteFormatsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteFormulas_Attribute:
                        pasteFormulasValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteNumberFormats_Attribute:
                        pasteNumberFormatsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case pasteValues_Attribute:
                        pasteValuesValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case rowColShift_Attribute:
                        rowColShiftValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case splitAll_Attribute:
                        splitAllValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case splitFirst_Attribute:
                        splitFirstValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    default:
                        // ignore unrecognized attributes
                        break;
                }
            }
        }

        #endregion // ReadMetadataTypeElement

        #region WriteMetadataTypeElement

        /// <summary>
        /// Each parameter's default is the same value the reader assumes for a missing attribute.
        /// This lets callers pass only the settings that differ.
        /// </summary>
        public static void WriteMetadataTypeElement(XmlPartManagerBase partManager, bool adjustValue = false, bool assignValue = false, bool cellMetaValue = false, bool clearAllValue = false, bool clearCommentsValue = false, bool clearContentsValue = false, bool clearFormatsValue = false, bool coerceValue = false, bool copyValue = false, bool deleteValue = false, bool editValue = false, bool ghostColValue = false, bool ghostRowValue = false, bool mergeValue = false, uint? minSupportedVersionValue = null, string nameValue = null, bool pasteAllValue = false, bool pasteBordersValue = false, bool pasteColWidthsValue = false, bool pasteCommentsValue = false, bool pasteDataValidationValue = false, bool pasteFormatsValue = false, bool pasteFormulasValue = false, bool pasteNumberFormatsValue = false, bool pasteValuesValue = false, bool rowColShiftValue = false, bool splitAllValue = false, bool splitFirstValue = false)
        {
            // The start tag is written first so that the attributes below attach to this element.
            // The method returns with the element still open, so its end tag, and anything nested
            // in it, is written by code outside this method.
            partManager.XmlWriteManager.WriteStartElement(metadataType);

            // attrValue is shared by every attribute and reassigned just before each
            // WriteAttribute call, so a value from an earlier attribute never carries over to a
            // later one.
            string attrValue;
            // A flag is written only when it is true. Leaving out a false flag gives the same
            // value back when the file is read again, because the reader starts every flag at
            // false.
            if (adjustValue != false)
            {
                // ToString is only reached with true, so every flag this method writes carries the
                // text ST_OnOff produces for true; ParseBool has to read that text back as true
                // for a written flag to survive a round trip.
                attrValue = ST_OnOff.ToString(adjustValue);
                // Attributes come out in the fixed order of these checks, whatever order the
                // caller's arguments are named in. For example, a call with only copyValue true
                // writes a single flag attribute, copy, and every other flag reads back as false.
                partManager.XmlWriteManager.WriteAttribute(adjust_Attribute, attrValue);
            }
    
            if (assignValue != false)
            {
                attrValue = ST_OnOff.ToString(assignValue);
                partManager.XmlWriteManager.WriteAttribute(assign_Attribute, attrValue);
            }
    
            if (cellMetaValue != false)
            {
                attrValue = ST_OnOff.ToString(cellMetaValue);
                partManager.XmlWriteManager.WriteAttribute(cellMeta_Attribute, attrValue);
            }
    
            if (clearAllValue != false)
            {
                attrValue = ST_OnOff.ToString(clearAllValue);
                partManager.XmlWriteManager.WriteAttribute(clearAll_Attribute, attrValue);
            }
    
            if (clearCommentsValue != false)
            {
                attrValue = ST_OnOff.ToString(clearCommentsValue);
                partManager.XmlWriteManager.WriteAttribute(clearComments_Attribute, attrValue);
            }
    
            if (clearContentsValue != false)
            {
                attrValue = ST_OnOff.ToString(clearContentsValue);
                partManager.XmlWriteManager.WriteAttribute(clearContents_Attribute, attrValue);
            }
    
            if (clearFormatsValue != false)
            {
                attrValue = ST_OnOff.ToString(clearFormatsValue);
                partManager.XmlWriteManager.WriteAttribute(clearFormats_Attribute, attrValue);
            }
    
            if (coerceValue != false)
            {
                attrValue = ST_OnOff.ToString(coerceValue);
                partManager.XmlWriteManager.WriteAttribute(coerce_Attribute, attrValue);
            }
    
            if (copyValue != false)
            {
                attrValue = ST_OnOff.ToString(copyValue);
                partManager.XmlWriteManager.WriteAttribute(copy_Attribute, attrValue);
            }
    
            if (deleteValue != false)
            {
                attrValue = ST_OnOff.ToString(deleteValue);
                partManager.XmlWriteManager.WriteAttribute(delete_Attribute, attrValue);
            }

            if (editValue != false)
            {
                attrValue = ST_OnOff.ToString(editValue);
                partManager.XmlWriteManager.WriteAttribute(edit_Attribute, attrValue);
            }

            if (ghostColValue != false)
            {
                attrValue = ST_OnOff.ToString(ghostColValue);
                partManager.XmlWriteManager.WriteAttribute(ghostCol_Attribute, attrValue);
            }

            if (ghostRowValue != false)
            {
                attrValue = ST_OnOff.ToString(ghostRowValue);
                partManager.XmlWriteManager.WriteAttribute(ghostRow_Attribute, attrValue);
            }

            if (mergeValue != false)
            {
                attrValue = ST_OnOff.ToString(mergeValue);
                partManager.XmlWriteManager.WriteAttribute(merge_Attribute, attrValue);
            }

            // A null version means no attribute is written, which matches the null the reader
            // returns when the attribute is absent.
            if (minSupportedVersionValue != null)
            {
                // Invariant formatting pairs with the invariant parse in the reader: a version of
                // 6 is written as "6" and reads back as 6 on any machine, with no group separators
                // added.
                attrValue = minSupportedVersionValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(minSupportedVersion_Attribute, attrValue);
            }
    
            // The name is written without a null check, so whether it appears in the output
            // depends on how WriteAttribute handles null.
            attrValue = nameValue;
            partManager.XmlWriteManager.WriteAttribute(name_Attribute, attrValue);

            if (pasteAllValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteAllValue);
                partManager.XmlWriteManager.WriteAttribute(pasteAll_Attribute, attrValue);
            }

            if (pasteBordersValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteBordersValue);
                partManager.XmlWriteManager.WriteAttribute(pasteBorders_Attribute, attrValue);
            }

            if (pasteColWidthsValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteColWidthsValue);
                partManager.XmlWriteManager.WriteAttribute(pasteColWidths_Attribute, attrValue);
            }

            if (pasteCommentsValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteCommentsValue);
                partManager.XmlWriteManager.WriteAttribute(pasteComments_Attribute, attrValue);
            }

            if (pasteDataValidationValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteDataValidationValue);
                partManager.XmlWriteManager.WriteAttribute(pasteDataValidation_Attribute, attrValue);
            }

            if (pasteFormatsValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteFormatsValue);
                partManager.XmlWriteManager.WriteAttribute(pasteFormats_Attribute, attrValue);
            }

            if (pasteFormulasValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteFormulasValue);
                partManager.XmlWriteManager.WriteAttribute(pasteFormulas_Attribute, attrValue);
            }

            if (pasteNumberFormatsValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteNumberFormatsValue);
                partManager.XmlWriteManager.WriteAttribute(pasteNumberFormats_Attribute, attrValue);
            }

            if (pasteValuesValue != false)
            {
                attrValue = ST_OnOff.ToString(pasteValuesValue);
                partManager.XmlWriteManager.WriteAttribute(pasteValues_Attribute, attrValue);
            }

            if (rowColShiftValue != false)
            {
                attrValue = ST_OnOff.ToString(rowColShiftValue);
                partManager.XmlWriteManager.WriteAttribute(rowColShift_Attribute, attrValue);
            }

            if (splitAllValue != false)
            {
                attrValue = ST_OnOff.ToString(splitAllValue);
                partManager.XmlWriteManager.WriteAttribute(splitAll_Attribute, attrValue);
            }

            if (splitFirstValue != false)
            {
                attrValue = ST_OnOff.ToString(splitFirstValue);
                partManager.XmlWriteManager.WriteAttribute(splitFirst_Attribute, attrValue);
            }
        }

        #endregion // WriteMetadataTypeElement

        #region ReadMetadataTypesElement

        /// <summary>
        /// A missing count attribute reads as null rather than zero, so "absent" stays distinct
        /// from an explicit count of 0.
        /// </summary>
        public static void ReadMetadataTypesElement(XmlPartManagerBase partManager, out uint? countValue)
        {
            // GetOnlyAttributeValue fetches the count attribute by name instead of walking every
            // attribute, since count is the only one this element reads; a null return is taken to
            // mean the attribute is absent.
            string value = partManager.GetOnlyAttributeValue(count_Attribute);
            if (value == null)
            {
                countValue = null;
            }
            else
            {
                // A present count must be a whole number in uint range: "12" gives 12, while "-1",
                // "1.5" or other text makes Parse throw instead of falling back to null, so a
                // malformed count stops the read.
                countValue = uint.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        #endregion // ReadMetadataTypesElement

        #region WriteMetadataTypesElement

        /// <summary>
        /// The count attribute is written only when a value is given; null leaves it out, so
        /// reading the file back gives null again.
        /// </summary>
        public static void WriteMetadataTypesElement(XmlPartManagerBase partManager, uint? countValue = null)
        {
            // Like the other writers here, this opens metadataTypes and returns with it still
            // open, leaving room for whatever is written inside it next.
            partManager.XmlWriteManager.WriteStartElement(metadataTypes);

            string attrValue;
            // Only null is skipped, so a count of 0 is still written as count="0" and a count of 3
            // as count="3". The number is the caller's and is not checked against how many
            // elements follow.
            if (countValue != null)
            {
                attrValue = countValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, attrValue);
            }
        }

        #endregion // WriteMetadataTypesElement

        #region ReadNameElement

        public static void ReadNameElement(XmlPartManagerBase partManager, out string valValue)
        {
            // The val text is returned unparsed; as in the count readers, a null result stands for
            // a missing attribute rather than an empty one.
            valValue = partManager.GetOnlyAttributeValue(val_Attribute);
        }

        #endregion // ReadNameElement

        #region WriteNameElement

        public static void WriteNameElement(XmlPartManagerBase partManager, string valValue)
        {
            // Unlike most writers in this file, val has no default parameter and no skip rule, so
            // every caller states the value and it is passed to WriteAttribute as given.
            partManager.XmlWriteManager.WriteStartElement(name);

            string attrValue;
            attrValue = valValue;
            partManager.XmlWriteManager.WriteAttribute(val_Attribute, attrValue);
        }

        #endregion // WriteNameElement

        #region ReadNumFmtElement

        /// <summary>
        /// If numFmtId is missing, the id reads as 0. If formatCode is missing, the format code
        /// reads as null.
        /// </summary>
        public static void ReadNumFmtElement(XmlPartManagerBase partManager, out uint numFmtIdValue, out string formatCodeValue)
        {
            // With 0 as the fallback, an element lacking numFmtId reads the same as one with
            // numFmtId="0"; the out type is a plain uint, so unlike the count readers there is no
            // null to tell the two apart.
            numFmtIdValue = 0;
            formatCodeValue = null;

            // Two attributes are wanted here, so the reader walks all attributes instead of
            // fetching one by name as the count readers do.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attributeValue.AttributeName;

                // Only numFmtId and formatCode are matched, each in its own case, so the two
                // outputs are filled independently of attribute order.
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case numFmtId_Attribute:
                        // The id must be a whole number in uint range: "7" gives 7, while a
                        // negative or non-numeric id throws rather than keeping the 0 fallback.
                        numFmtIdValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case formatCode_Attribute:
                        // The format code is kept exactly as the text of the attribute, with
                        // nothing parsed here.
                        formatCodeValue = attributeValue.Value;
                        break;
                    default:
                        // ignore unrecognized attributes
                        break;
                }
            }
        }

        #endregion // ReadNumFmtElement

        #region WriteNumFmtElement

        public static void WriteNumFmtElement(XmlPartManagerBase partManager, uint numFmtIdValue, string formatCodeValue)
        {
            // Neither parameter has a default, so every caller passes both the id and the format
            // code explicitly.
            partManager.XmlWriteManager.WriteStartElement(numFmt);

            string attrValue;
            // The id is always written, including 0, because this element has no optional form for
            // it.
            attrValue = numFmtIdValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(numFmtId_Attribute, attrValue);

            // The format code reaches WriteAttribute without a null check, the same way the name
            // does in the metadataType writer.
            attrValue = formatCodeValue;
            partManager.XmlWriteManager.WriteAttribute(formatCode_Attribute, attrValue);
        }

        #endregion // WriteNumFmtElement

        #region ReadNumFmtsElement

        /// <summary>
        /// As with metadataTypes, a missing count reads as null and a present count must parse as a
        /// uint.
        /// </summary>
        public static void ReadNumFmtsElement(XmlPartManagerBase partManager, out uint? countValue)
        {
            string value = partManager.GetOnlyAttributeValue(count_Attribute);
            if (value == null)
            {
                countValue = null;
            }
            else
            {
                countValue = uint.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        #endregion // ReadNumFmtsElement

        #region WriteNumFmtsElement

        public static void WriteNumFmtsElement(XmlPartManagerBase partManager, uint? countValue = null)
        {
            // As with metadataTypes, the count is whatever the caller passes and is not derived
            // from the numFmt elements written after this one.
            partManager.XmlWriteManager.WriteStartElement(numFmts);

            string attrValue;
            // Only null is skipped: a count of 0 is written as count="0", and a count of 2 as
            // count="2"; reading either back gives the same number, while null reads back as null.
            if (countValue != null)
            {
                attrValue = countValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, attrValue);
            }
        }

        #endregion // WriteNumFmtsElement

        #region ReadOddFooterElement

        public static void ReadOddFooterElement(XmlPartManagerBase partManager, out string value)
        {
            // PreserveSpaceMode.None is used for header and footer text. Writing uses the same
            // mode so that both directions handle whitespace alike.
            value = ReadXmlStringElement(partManager, oddFooter, PreserveSpaceMode.None);
        }

        #endregion // ReadOddFooterElement

        #region WriteOddFooterElement

        public static void WriteOddFooterElement(XmlPartManagerBase partManager, string value)
        {
            // The element name and PreserveSpaceMode.None match ReadOddFooterElement, which keeps
            // writing and reading symmetric; the two null arguments are passed the same way by
            // both header and footer writers in this file.
            WriteXmlStringElement(partManager, oddFooter, null, value, null, PreserveSpaceMode.None);
        }

        #endregion // WriteOddFooterElement

        #region ReadOddHeaderElement

        public static void ReadOddHeaderElement(XmlPartManagerBase partManager, out string value)
        {
            // Reads through the same helper and whitespace mode as the odd footer; only the
            // element name differs, so header and footer text are treated alike.
            value = ReadXmlStringElement(partManager, oddHeader, PreserveSpaceMode.None);
        }

        #endregion // ReadOddHeaderElement

        #region WriteOddHeaderElement

        public static void WriteOddHeaderElement(XmlPartManagerBase partManager, string value)
        {
            // Mirrors WriteOddFooterElement with the oddHeader name, including the same null
            // arguments and whitespace mode.
            WriteXmlStringElement(partManager, oddHeader, null, value, null, PreserveSpaceMode.None);
        }

        #endregion // WriteOddHeaderElement

        #region ReadOleItemElement

        /// <summary>
        /// When an attribute is missing, the flags default to false and the name defaults to null.
        /// WriteOleItemElement uses the same defaults and leaves out any flag that is false.
        /// </summary>
        public static void ReadOleItemElement(XmlPartManagerBase partManager, out string nameValue, out bool iconValue, out bool adviseValue, out bool preferPicValue)
        {
            // As in the other attribute readers, all four outputs get their fallback before the
            // loop, so each is assigned even when the element carries no attributes.
            nameValue = null;
            iconValue = false;
            adviseValue = false;
            preferPicValue = false;

            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attributeValue.AttributeName;

                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case name_Attribute:
                        // The name is kept as raw text; an element without one leaves it null.
                        nameValue = attributeValue.Value;
                        break;
                    case icon_Attribute:
                        iconValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case advise_Attribute:
                        adviseValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case preferPic_Attribute:
                        preferPicValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    default:
                        // ignore unrecognized attributes
                        break;
                }
            }
        }

        #endregion // ReadOleItemElement

        #region WriteOleItemElement

        public static void WriteOleItemElement(XmlPartManagerBase partManager, string nameValue = null, bool iconValue = false, bool adviseValue = false, bool preferPicValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(oleItem);

            string attrValue;
            attrValue = nameValue;
            // The name is written even when it is left at its null default, so whether a null name
            // shows up in the output depends on WriteAttribute, not on this method.
            partManager.XmlWriteManager.WriteAttribute(name_Attribute, attrValue);
    
            // Each flag is written only when true: icon true with advise and preferPic false
            // writes just the icon attribute, which reads back as icon true and the other two
            // false.
            if (iconValue != false)
            {
                attrValue = ST_OnOff.ToString(iconValue);
                partManager.XmlWriteManager.WriteAttribute(icon_Attribute, attrValue);
            }
    
            if (adviseValue != false)
            {
                attrValue = ST_OnOff.ToString(adviseValue);
                partManager.XmlWriteManager.WriteAttribute(advise_Attribute, attrValue);
            }
    
            if (preferPicValue != false)
            {
                attrValue = ST_OnOff.ToString(preferPicValue);
                partManager.XmlWriteManager.WriteAttribute(preferPic_Attribute, attrValue);
            }
        }

        #endregion // WriteOleItemElement

        #region ReadOleItemsElement

        /// <summary>
        /// Because of the Conditional attribute, the compiler drops every call to this method
        /// unless DEBUG is defined. The element has no attributes to read, so the method body is
        /// empty.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadOleItemsElement(XmlPartManagerBase partManager)
        {
        }

        #endregion // ReadOleItemsElement

        #region WriteOleItemsElement

        /// <summary>
        /// This opens the container element only; its oleItem children are written by separate
        /// calls.
        /// </summary>
        public static void WriteOleItemsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(oleItems);
        }

        #endregion // WriteOleItemsElement

        #region ReadOleLinkElement

        public static void ReadOleLinkElement(XmlPartManagerBase partManager, out string idValue, out string progIdValue)
        {
            // Both values start as null, so a missing attribute reads as null; neither is parsed.
            idValue = null;
            progIdValue = null;

            // The loop has only two cases, so any other attribute on oleLink, whatever its
            // namespace, is passed over.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attributeValue.AttributeName;

                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // The relationship id is matched by its full strict relationships-namespace
                    // name rather than by a named constant. The writer uses the same literal, so
                    // the two must stay in step.
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
                        // The relationship id is stored as raw text; this method does not look up
                        // or check the relationship it names.
                        idValue = attributeValue.Value;
                        break;
                    case progId_Attribute:
                        progIdValue = attributeValue.Value;
                        break;
                    default:
                        // ignore unrecognized attributes
                        break;
                }
            }
        }

        #endregion // ReadOleLinkElement

        #region WriteOleLinkElement

        public static void WriteOleLinkElement(XmlPartManagerBase partManager, string idValue = null, string progIdValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(oleLink);

            string attrValue;
            attrValue = idValue;
            // Both attributes are written without null checks even though their parameters default
            // to null, so a caller that omits them relies on how WriteAttribute treats null.
            partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attrValue);
    
            attrValue = progIdValue;
            partManager.XmlWriteManager.WriteAttribute(progId_Attribute, attrValue);
        }

        #endregion // WriteOleLinkElement

        #region ReadOutlineElement

        /// <summary>
        /// The outline value is read through the shared boolean-property helper.
        /// </summary>
        public static void ReadOutlineElement(XmlPartManagerBase partManager, out bool valValue)
        {
            // No fallback is set here: the out value is whatever the boolean-property helper
            // returns for the outline element, including when val is missing.
            ReadCT_BooleanPropertyElement(partManager, outline, out valValue);
        }

        #endregion // ReadOutlineElement

        #region WriteOutlineElement

        /// <summary>
        /// The default is true, so a caller that omits the value writes an outline element that is
        /// turned on.
        /// </summary>
        public static void WriteOutlineElement(XmlPartManagerBase partManager, bool valValue = true)
        {
            // Passing outline as the element name lets one helper write the val of any boolean
            // property element; whether a given val is written out or left implicit is decided
            // inside it.
            WriteCT_BooleanPropertyElement(partManager, outline, valValue);
        }

        #endregion // WriteOutlineElement

        #region ReadOutlinePrElement

        /// <summary>
        /// These defaults differ from the other readers: summaryBelow, summaryRight and
        /// showOutlineSymbols start as true, and only applyStyles starts as false. An attribute is
        /// needed only to move a value away from its default.
        /// </summary>
        public static void ReadOutlinePrElement(XmlPartManagerBase partManager, out bool applyStylesValue, out bool summaryBelowValue, out bool summaryRightValue, out bool showOutlineSymbolsValue)
        {
            applyStylesValue = false;
            summaryBelowValue = true;
            summaryRightValue = true;
            showOutlineSymbolsValue = true;

            // For example, an element carrying only summaryBelow set to false yields applyStyles
            // false, summaryBelow false, summaryRight true and showOutlineSymbols true.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attributeValue.AttributeName;

                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case applyStyles_Attribute:
                        applyStylesValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case summaryBelow_Attribute:
                        summaryBelowValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case summaryRight_Attribute:
                        summaryRightValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showOutlineSymbols_Attribute:
                        showOutlineSymbolsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    default:
                        // ignore unrecognized attributes
                        break;
                }
            }
        }

        #endregion // ReadOutlinePrElement

        #region WriteOutlinePrElement

        public static void WriteOutlinePrElement(XmlPartManagerBase partManager, bool applyStylesValue = false, bool summaryBelowValue = true, bool summaryRightValue = true, bool showOutlineSymbolsValue = true)
        {
            partManager.XmlWriteManager.WriteStartElement(outlinePr);

            string attrValue;
            // applyStyles falls back to false, so it follows the opposite rule from the three
            // flags below and is written only when true.
            if (applyStylesValue != false)
            {
                attrValue = ST_OnOff.ToString(applyStylesValue);
                partManager.XmlWriteManager.WriteAttribute(applyStyles_Attribute, attrValue);
            }
    
            // These three flags are written only when they are false, because true is their
            // default and the reader fills in true when the attribute is absent.
            if (summaryBelowValue != true)
            {
                // Here ToString is only reached with false, so the attribute carries ST_OnOff's
                // text for false, and ParseBool has to read that text back as false for the round
                // trip to hold.
                attrValue = ST_OnOff.ToString(summaryBelowValue);
                partManager.XmlWriteManager.WriteAttribute(summaryBelow_Attribute, attrValue);
            }
    
            if (summaryRightValue != true)
            {
                attrValue = ST_OnOff.ToString(summaryRightValue);
                partManager.XmlWriteManager.WriteAttribute(summaryRight_Attribute, attrValue);
            }
    
            if (showOutlineSymbolsValue != true)
            {
                attrValue = ST_OnOff.ToString(showOutlineSymbolsValue);
                partManager.XmlWriteManager.WriteAttribute(showOutlineSymbols_Attribute, attrValue);
            }
        }

        #endregion // WriteOutlinePrElement

        #region ReadPageMarginsElement

        /// <summary>
        /// A missing margin reads as 0. Values are parsed with the invariant culture, so a decimal
        /// point is always ".", never a locale-specific comma.
        /// </summary>
        public static void ReadPageMarginsElement(XmlPartManagerBase partManager, out double leftValue, out double rightValue, out double topValue, out double bottomValue, out double headerValue, out double footerValue)
        {
            leftValue = 0;
            rightValue = 0;
            topValue = 0;
            bottomValue = 0;
            headerValue = 0;
            footerValue = 0;

            // Each margin case parses on its own, and a margin that is not present keeps 0: an
            // element with only left="0.7" yields 0.7 for left and 0 for the other five.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attributeValue.AttributeName;

                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case left_Attribute:
                        // Empty or non-numeric text makes Parse throw rather than keep the 0
                        // fallback, so one malformed margin ends the read for all six.
                        leftValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case right_Attribute:
                        rightValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case top_Attribute:
                        topValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case bottom_Attribute:
                        bottomValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case header_Attribute:
                        headerValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case footer_Attribute:
                        footerValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        // ignore unrecognized attributes
                        break;
                }
            }
        }

        #endregion // ReadPageMarginsElement

        #region WritePageMarginsElement

        /// <summary>
        /// All six margins are always written, even when they are 0, so every margin in the output
        /// is stated explicitly.
        /// </summary>
        public static void WritePageMarginsElement(XmlPartManagerBase partManager, double leftValue, double rightValue, double topValue, double bottomValue, double headerValue, double footerValue)
        {
            // Opens pageMargins and leaves it open; unlike the flag writers in this file, no
            // margin attribute here depends on its value.
            partManager.XmlWriteManager.WriteStartElement(pageMargins);

            string attrValue;
            // The "R" round-trip format gives text that parses back to the same double. For
            // example, 0.7 is written as "0.7", and a value such as 0.1 + 0.2 keeps all the digits
            // needed to reproduce it exactly.
            attrValue = leftValue.ToString("R", CultureInfo.InvariantCulture);
            // left comes first, and a left margin of 0 is still written as "0" rather than left
            // out.
            partManager.XmlWriteManager.WriteAttribute(left_Attribute, attrValue);
    
            attrValue = rightValue.ToString("R", CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(right_Attribute, attrValue);
    
            attrValue = topValue.ToString("R", CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(top_Attribute, attrValue);
    
            attrValue = bottomValue.ToString("R", CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(bottom_Attribute, attrValue);
    
            attrValue = headerValue.ToString("R", CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(header_Attribute, attrValue);
    
            attrValue = footerValue.ToString("R", CultureInfo.InvariantCulture);
            // footer is written last, so the attribute order is left, right, top, bottom, header,
            // footer on every call.
            partManager.XmlWriteManager.WriteAttribute(footer_Attribute, attrValue);
        }

        #endregion // WritePageMarginsElement
    }
}
