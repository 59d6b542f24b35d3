/*
 * Describes the info form of a group header tool action. It adds no properties of its own and only
 * supplies the ToolActionGroupHeaderInfo key for Type and the alias field.
 */
using System;
using System.ComponentModel;
using Synetors.Controls;
using System.Runtime.CompilerServices;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;
namespace Synetors.Controls.Description
{
    [DontHide]
[DontObfuscate]
public class ToolActionGroupHeaderInfoDescription : ToolActionInfoDescription
    {
        public override string Type
{
    get
    {
        return "ToolActionGroupHeaderInfo";
    }
}
        public ToolActionGroupHeaderInfoDescription() : base()
        {
        }
            [DontObfuscate]
private static bool __marshalByValue = true;

        [DontObfuscate]
private static string __marshalByValueAlias = "ToolActionGroupHeaderInfo";
    }
}
