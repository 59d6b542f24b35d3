/*
 * Four value kinds: a number, a boolean, and a list of each.
 */
namespace BRASATEC.Analysis.ExcelScript.Core
{
    public enum ExcelScriptValueType
    {
        Number,
        NumberList,
        Boolean,
        BooleanList,
    }
}
