/*
 * Loads every .xml file under a folder tree into a dictionary keyed by file path. Callers can
 * fetch a document by that path or enumerate all of them through an index-based enumerator over
 * the dictionary's values.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using System.IO;
using System.Xml;

namespace Skyhook.Xml
{
    // Класс для хранения списка XML документов
    public class XmlDocumentsCache : IEnumerable<XmlDocumentWithFileName>
    {
        private Dictionary<string, XmlDocumentWithFileName> Documents;

        private XmlDocumentsCacheEnumerator Enumerator;

        // Конструктор
        public XmlDocumentsCache() { Documents = new Dictionary<string, XmlDocumentWithFileName>(); Enumerator = new XmlDocumentsCacheEnumerator(Documents); }

        // Загрузить из указанного пути с поддиректориями
        public void LoadFromPath(string path)
        {
            // Keys are the paths exactly as EnumerateFiles returns them. Loading the same path
            // twice throws on the duplicate key in Dictionary.Add.
            var files = Directory.EnumerateFiles(path, "*.xml", SearchOption.AllDirectories).ToArray();

            foreach (var filepath in files)
                Documents.Add(filepath, new XmlDocumentWithFileName(filepath));
        }

        /// <summary>
        /// The key must match the enumerated path text; an unknown key throws KeyNotFoundException.
        /// </summary>
        public XmlDocumentWithFileName this[string filename] { get { return Documents[filename]; } }

        #region IEnumerable<XmlDocumentWithFileName>
        /// <summary>
        /// Each enumeration gets a new enumerator, so separate loops do not share a position.
        /// </summary>
        IEnumerator<XmlDocumentWithFileName> IEnumerable<XmlDocumentWithFileName>.GetEnumerator() { return new XmlDocumentsCacheEnumerator(Documents); }
        #endregion

        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator() { return new XmlDocumentsCacheEnumerator(Documents); }
        #endregion
    }

    public class XmlDocumentsCacheEnumerator : IEnumerator<XmlDocumentWithFileName>
    {
        private int CurrentPosition = -1;
        Dictionary<string, XmlDocumentWithFileName> Documents;
        public XmlDocumentsCacheEnumerator(Dictionary<string, XmlDocumentWithFileName> documentslist) { Documents = documentslist; }

        #region IEnumerator<XmlDocumentWithFileName>
        XmlDocumentWithFileName IEnumerator<XmlDocumentWithFileName>.Current
        {
            get
            {
                // ElementAt walks the values from the start on each access; past the end, null is
                // returned instead.
                if (CurrentPosition < Documents.Count)
                    return Documents.Values.ElementAt(CurrentPosition);
                return null;
            }
        }
        #endregion

        #region IDisposable Members
        public void Dispose() { }
        #endregion

        #region IEnumerator Members
        object IEnumerator.Current
        {
            get
            {
                if (CurrentPosition < Documents.Count)
                    return Documents.Values.ElementAt(CurrentPosition);
                return null;
            }
        }

        public bool MoveNext()
        {
            CurrentPosition++;
            // Returns false once the position passes the last document.
            if (CurrentPosition >= Documents.Count)
                return false;
            return true;
        }

        /// <summary>
        /// Moves back to before the first document, so the next MoveNext lands on index 0.
        /// </summary>
        public void Reset() { CurrentPosition = -1; }

        #endregion
    }

}
