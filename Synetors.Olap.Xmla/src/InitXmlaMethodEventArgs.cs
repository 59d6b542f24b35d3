/*
 * Carries the XMLA SOAP method given to the constructor to the handlers of an event.
 */
namespace Synetors.Olap.Xmla
{
    using System;
    using System.ServiceModel;

	public class InitXmlaMethodEventArgs : EventArgs
    {
        public InitXmlaMethodEventArgs(IXmlaSoapMethod method)
        {
            this.SoapMethod = method;
        }
        public IXmlaSoapMethod SoapMethod { get; private set; }

    }
}
