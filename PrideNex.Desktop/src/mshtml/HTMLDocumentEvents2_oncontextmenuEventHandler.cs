/*
 * Delegate, matched to a COM type by its identifier, that handles the context-menu event object of
 * an HTML document and returns a bool.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
	[TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_oncontextmenuEventHandler")]
	public delegate bool HTMLDocumentEvents2_oncontextmenuEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
