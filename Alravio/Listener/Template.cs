/*
 * Reads and writes the listener's settings, an EventMgrStore, as a UTF-16 XML file of "add"
 * elements under root/template, each with a type, an optional id and a value attribute. Open
 * decodes the file, parses it, and fills the filters, event classes, two exclusion flags and the
 * regex settings from each child. Save writes the same settings back in a fixed order. That order
 * is events, filters, xapp, xsys, regexmode and then each regex. Each value goes through the same
 * storage helpers Open uses to read it back.
 */
using System;
using System.Xml;
using System.Data;
using System.Text;
using Alravio.Util;
using Alravio.Debug;
using System.Diagnostics;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;
using Exception = System.Exception;

namespace Alravio.Listener
{
    /// <summary>
    /// Class to hold template, ie configuration between main window and eventmanager
    /// </summary>
    [Serializable]
    internal sealed class Template
    {
        /// <summary>
        /// Private, so the class is used only through its static Open and Save.
        /// </summary>
        private Template()
        {
        }

        /// <summary>
        /// open xml template
        /// </summary>
        internal static EventMgrStore Open( string file )
        {
            // Created before the try so that a failure still returns this object, holding whatever
            // was filled in before the error.
            EventMgrStore template = new EventMgrStore();
            XmlDocument doc = new XmlDocument();
            XmlNode templateNode = null;
            try
            {
                // UTF-16 little-endian, the same encoding Save passes to its XmlTextWriter.
                UnicodeEncoding encoding = new UnicodeEncoding();
                byte[] buf = CFile.ReadFile(file, true);
                string xmlData = encoding.GetString(buf);
                template._filters = new System.Collections.Generic.List<Filter>();
                template._eventClass = new System.Collections.Generic.List<IEventClass>();
                template._regEx = new FilterRegEx();
                // Drops the first character, the byte-order mark U+FEFF that a writer using
                // Encoding.Unicode puts at the start, so that LoadXml begins at the XML
                // declaration.
                xmlData = xmlData.Substring(1);
                doc.LoadXml( xmlData );
                // With no template element the lists stay empty and the flags keep their defaults.
                templateNode = doc.SelectSingleNode( "//root/template" );
                if ( templateNode != null )
                {
                    foreach ( XmlNode node in templateNode.ChildNodes )
                    {
                        // A child without a type attribute throws here and ends loading, keeping
                        // the children read before it.
                        string type = node.Attributes["type"].Value.ToLower();
                        // Id and value are lower-cased, and a missing one becomes "".
                        string id = node.Attributes["id"] != null ? node.Attributes["id"].Value.ToLower() : "";
                        string value = node.Attributes["value"] != null ? node.Attributes["value"].Value.ToLower() : "";
                        if ( type == "filter" )
                        {
                            template._filters.Add(Filter.GetFilterFromStorage(value));
                        }
                        else if ( type == "event" )
                        {
                            // An event node needs a numeric id. An empty or non-numeric id throws
                            // in Convert.ToInt32 and stops loading.
                            // An id with no class in this build is skipped, as EventMgr.Add skips it.
                            IEventClass eventClass = SQLEventClasses.Factory.GetEventClassFromStorage(Convert.ToInt32(id), value);
                            if (eventClass != null) template._eventClass.Add(eventClass);
                        }
                        else if ( type == "xapp" && (value == "0" || value == "n" || value == "no") )
                        {
                            template._excludeCurrentApp = false;
                        }
                        else if ( type == "xsys" && (value == "1" || value == "y" || value == "yes") )
                        {
                            template._excludeSystemId = true;
                        }
                        else if ( type == "regexmode" && (value == "0" || value == "n" || value == "no") )
                        {
                            // A regexmode of "0" turns the regex list into an exclusion list; "1"
                            // keeps the FilterRegEx default.
                            template._regEx.IncludeWhenMatch = false;
                        }
                        else if (type == "regex")
                        {
                            // Decodes the value from the form GetHexForStorage gives it in Save.
                            template._regEx.RegularExpressions.Add(EventUtil.GetStringFromStorage(value));
                        }
                    }
                }
                return template;
            }
            catch ( Exception e )
            {
                // The error is only logged, so the caller cannot tell a failed load from a short
                // template.
                System.Diagnostics.Debug.WriteLine( e.Message );
                Log.Trace( e.Message );
            }
            return template;
        }

        /// <summary>
        /// Save template as xml
        /// </summary>
        internal static void Save( string file, EventMgrStore template )
        {
            // Any failure while writing is logged and passed on to the caller.
            try
            {
                // The whole document is built in memory and handed to CFile.WriteFile in one call,
                // so the file is written only once the XML is complete.
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                XmlTextWriter writer = new XmlTextWriter( stream, System.Text.Encoding.Unicode );
                writer.WriteStartDocument();
                writer.WriteStartElement( "root" );
                writer.WriteStartElement( "template" );
                foreach (IEventClass ec in template._eventClass)
                {
                    writer.WriteStartElement("add");
                    writer.WriteStartAttribute("type");
                    writer.WriteValue("event");
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("id");
                    // The id is written as the integer of EventClassID, the form Open reads back
                    // with Convert.ToInt32.
                    writer.WriteValue(((int)ec.EventClassID).ToString());
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("value");
                    // Pairs with Factory.GetEventClassFromStorage in Open.
                    writer.WriteString(SQLEventClasses.Factory.GetStorageFromEventClass(ec));
                    writer.WriteEndAttribute();
                    writer.WriteEndElement();
                }
                foreach (Filter flt in template._filters)
                {
                    writer.WriteStartElement("add");
                    writer.WriteStartAttribute("type");
                    writer.WriteValue("filter");
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("value");
                    // Pairs with Filter.GetFilterFromStorage in Open.
                    writer.WriteString(Filter.GetStorageString(flt));
                    writer.WriteEndAttribute();
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("add");
                writer.WriteStartAttribute("type");
                writer.WriteValue("xapp");
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("value");
                // Both flags are always written, even at their default values.
                writer.WriteString(template._excludeCurrentApp ? "1" : "0");
                writer.WriteEndAttribute();
                writer.WriteEndElement();
                writer.WriteStartElement("add");
                writer.WriteStartAttribute("type");
                writer.WriteValue("xsys");
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("value");
                writer.WriteString(template._excludeSystemId ? "1" : "0");
                writer.WriteEndAttribute();
                writer.WriteEndElement();
                // With no FilterRegEx, neither regexmode nor any regex is written. Open then keeps
                // the defaults of a new FilterRegEx.
                if (template._regEx != null)
                {
                    writer.WriteStartElement("add");
                    writer.WriteStartAttribute("type");
                    writer.WriteValue("regexmode");
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("value");
                    writer.WriteString(template._regEx.IncludeWhenMatch ? "1" : "0");
                    writer.WriteEndAttribute();
                    writer.WriteEndElement();
                    foreach (string sregex in template._regEx.RegularExpressions)
                    {
                        writer.WriteStartElement("add");
                        writer.WriteStartAttribute("type");
                        writer.WriteValue("regex");
                        writer.WriteEndAttribute();
                        writer.WriteStartAttribute("value");
                        // Stored in hex form, so that Open's lower-casing of values does not
                        // change the expression.
                        writer.WriteString(EventUtil.GetHexForStorage(sregex));
                        writer.WriteEndAttribute();
                        writer.WriteEndElement();
                    }
                }
                // Closes template, then root.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // Flush pushes all buffered output into the stream before ToArray copies its
                // bytes.
                writer.Flush();
                CFile.WriteFile(file, stream.ToArray(), true);
                writer.Close();
            }
            catch ( Exception e )
            {
                System.Diagnostics.Debug.WriteLine( e.Message );
                Log.Trace( e.Message );
                throw;
            }
        }
    }
}
