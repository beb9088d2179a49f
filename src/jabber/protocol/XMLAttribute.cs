/*
 * Attribute, allowed only on fields, that records an XML name given at construction and exposes it
 * read-only through Name.
 */
using System;

namespace jabber.protocol
{
    [AttributeUsage(AttributeTargets.Field)]
    public class XMLAttribute : Attribute 
    {
        public XMLAttribute ( string name )
        {
            m_name = name;
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        string m_name;
    }
}
