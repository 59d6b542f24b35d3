// A stand-in for Excel-DNA's worksheet-function attributes (Excel-DNA is not served), written from
// the Excel add-in in 017: they name and describe a static method and its arguments for the Excel
// host, which is not present here, so the methods are called directly.
using System;

namespace ExcelDna.Integration
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public ExcelFunctionAttribute() { }

        public ExcelFunctionAttribute(string description)
        {
            Description = description;
        }

        public string Name { get; set; }

        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class ExcelArgumentAttribute : Attribute
    {
        public ExcelArgumentAttribute() { }

        public ExcelArgumentAttribute(string description)
        {
            Description = description;
        }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
