/*
 * Jabber protocol handler delegates taking the sender alone, with an exception, or with an
 * XmlElement.
 */
using System;
using System.Xml;

namespace jabber.protocol
{
	public delegate void ObjectHandler (object sender);
    public delegate void ExceptionHandler (object sender, Exception ex);
	public delegate void ProtocolHandler (object sender, XmlElement rp);
}
