/*
 * Reads an XML layout file of segmentation variables and builds two lookups keyed by variable
 * label: one maps value indexes to category labels, the other gives the variable's data type.
 * ReadFromFile visits each variable element, reads its label and type attribute, then gathers its
 * value-label entries. Variables without a label are left out of both dictionaries. Any failure
 * while loading or parsing is rethrown as one exception that names the file and carries the inner
 * message.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class OnlineSimulatorLabelsFileInfo {
        /// <summary>
        /// Keyed by variable label; each inner dictionary maps a formatted value index to its
        /// category text and may be empty.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> CategoryLabels {
            get;
            set;
        }

        /// <summary>
        /// Filled together with CategoryLabels, so both dictionaries hold the same keys.
        /// </summary>
        public Dictionary<string, VariableDataType> VariableTypes {
            get;
            set;
        }

        public static OnlineSimulatorLabelsFileInfo ReadFromFile(string filename) {
            var dictCategoryLabels = new Dictionary<string, Dictionary<string, string>>();
            var dictVariableTypes = new Dictionary<string, VariableDataType>();
            try {
                var xmlDoc = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities that the
                // file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filename);
                var root = xmlDoc["valletecSoftwareLayout"];
                if (root == null) {
                    throw new Exception("The element 'valletecSoftwareLayout' was not found.");
                }
                var nodeVariables = root["segmentationVariables"];
                if (nodeVariables == null) {
                    throw new Exception("The element 'segmentationVariables' was not found.");
                }
                // GetElementsByTagName matches variable elements at any depth under
                // segmentationVariables, not only its direct children.
                var nodeListVariables = nodeVariables.GetElementsByTagName("variable");
                if (nodeListVariables == null || nodeListVariables.Count == 0) {
                    throw new Exception("The element 'variable' was not found.");
                }
                foreach (XmlNode nodeVariable in nodeListVariables) {
                    // See if there's a variable label
                    string strVariableLabel = null;
                    if (nodeVariable["variableLabel"] != null) {
                        strVariableLabel = nodeVariable["variableLabel"].InnerText;
                    }
                    // See if there's a variable type
                    var varType = VariableDataType.Unknown;
                    // If the attribute is missing or holds anything other than "coded" or
                    // "number", the type stays Unknown.
                    if (nodeVariable.Attributes["variableType"] != null) {
                        switch (nodeVariable.Attributes["variableType"].Value)
                        {
                            case "coded":
                            varType = VariableDataType.Categorical;
                            break;
                            case "number":
                            varType = VariableDataType.Numerical;
                            break;
                        }
                    }
                    // Add to category labels dictionary if appropriate
                    var dictCategories = new Dictionary<string,string>();
                    // Only direct valueLabel children are read, unlike the descendant search used
                    // for variables.
                    var nodeListValueLabels = nodeVariable.SelectNodes("valueLabel");
                    if (nodeListValueLabels != null) {
                        foreach (XmlNode nodeValueLabel in nodeListValueLabels) {
                            // See if there's an index label
                            double dblIndex = double.MinValue;
                            if (nodeValueLabel["integerValue"] != null) {
                                dblIndex = Convert.ToDouble(nodeValueLabel["integerValue"].InnerText);
                            }
                            // See if there's a label for the index
                            string strIndexLabel = null;
                            if (nodeValueLabel["label"] != null) {
                                strIndexLabel = nodeValueLabel["label"].InnerText;
                            }
                            // An entry is kept only when it has both a value and a non-blank
                            // label; for example, integerValue 2 with an empty label is skipped.
                            if (Math.Abs(dblIndex - double.MinValue) > double.Epsilon && !string.IsNullOrWhiteSpace(strIndexLabel)) {
                                // A second entry with the same value under one variable makes Add
                                // throw, which stops the whole read.
                                dictCategories.Add(dblIndex.NoScientificNotation(), strIndexLabel);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(strVariableLabel)) {
                        // A repeated variable label also throws here. A missing or empty label
                        // drops the variable together with its categories.
                        dictCategoryLabels.Add(strVariableLabel, dictCategories);
                        dictVariableTypes.Add(strVariableLabel, varType);
                    }
                }
            }
            catch (Exception ex) {
                // Wraps every failure above, including the explicit missing-element errors, so
                // callers get a single message with the file name and the cause's text.
                throw new Exception(string.Format("The file '{0}' contains a formatting error.  More information:\n\n{1}", filename, ex.Message));
            }
            return new OnlineSimulatorLabelsFileInfo() { CategoryLabels = dictCategoryLabels, VariableTypes = dictVariableTypes };
        }
    }
}
