/*
 * Loads one XML file into an XmlDocument and keeps its path. XmlResolver is null, so external
 * resources are not resolved. A load error is printed to the console and leaves an empty document
 * instead of throwing.
 */
using System;
using System.IO;
using System.Xml;

namespace Skyhook.Xml
{
    public class XmlDocumentWithFileName
    {
        public string FileName { get; private set; }

        public XmlDocument Document { get; private set; }

        public XmlDocumentWithFileName(string filename)
        {
            FileName = filename;
            Document = new XmlDocument();
            Document.XmlResolver = null;

            try
            {
                Document.Load(filename);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in " + GetType().Name + " while CreateFromPath - " + e.Message + " filename = " + Path.GetFileName(FileName));
            }
        }
    }
}
