/*
 * Describes a grid row as a row-directive description whose Type is WebGridRow, the same name
 * under which its metadata class registers it.
 */
using System;
using System.Security.Permissions;
using System.Security;

namespace Synetors.Controls.Description
{
  [System.Runtime.CompilerServices.DontHideAttribute()]
  [System.Runtime.CompilerServices.DontObfuscateAttribute()]
  public class WebGridRowDescription : WebRowDirectiveDescription
  {
    public override string Type { get { return "WebGridRow"; } }

    public WebGridRowDescription()
    {
    }
  }
}
