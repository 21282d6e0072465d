using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SampleAppCommon
{
    /// <summary>
    /// An XML configuration file: its settings are the nodes under the root element.
    /// </summary>
    public class Xmlconfig : IDisposable
    {
        private readonly string fileName;
        private readonly XDocument document;

        /// <summary>
        /// Constructor. Loads the configuration file.
        /// </summary>
        /// <param name="fileName">Path of the configuration file</param>
        /// <param name="create">Start with an empty root element if the file does not exist; otherwise a missing file throws</param>
        /// <param name="rootElementName">Name of the root element</param>
        /// <param name="readOnly">Reserved, always false</param>
        public Xmlconfig(string fileName, bool create, string rootElementName, bool readOnly)
        {
            this.fileName = fileName;
            // An existing file always wins over create. A created document lives only in memory
            // until Save or Commit writes it.
            if (File.Exists(fileName))
                document = XDocument.Load(fileName);
            else if (create)
                document = new XDocument(new XElement(rootElementName));
            else
                throw new FileNotFoundException(string.Format("Configuration file '{0}' is not found.", fileName), fileName);
        }

        /// <summary>
        /// Gets or sets a value indicating whether Dispose commits the changes to the file.
        /// </summary>
        public bool CommitOnUnload { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether empty nodes are removed when the file is saved.
        /// </summary>
        public bool CleanUpOnSave { get; set; }

        /// <summary>
        /// Gets the settings: the root element.
        /// </summary>
        public ConfigSetting Settings
        {
            // A new wrapper on each access, but all of them share the one root, so changes through
            // any of them land in the same document.
            get { return new ConfigSetting(document.Root); }
        }

        /// <summary>
        /// Saves the configuration to a file.
        /// </summary>
        /// <param name="file">Path of the file</param>
        public void Save(string file)
        {
            if (CleanUpOnSave)
            {
                // children come before their parent, so a parent that their removal empties goes too
                foreach (var element in document.Root.Descendants().Reverse().ToList())
                    if (!element.HasAttributes && !element.HasElements && string.IsNullOrEmpty(element.Value))
                        element.Remove();
            }
            document.Save(file);
        }

        /// <summary>
        /// Saves the configuration to the file it was loaded from.
        /// </summary>
        /// <returns>True on success</returns>
        public bool Commit()
        {
            // Save lets I/O errors escape, but Commit traces them and returns false.
            try
            {
                Save(fileName);
                return true;
            }
            catch (Exception ex)
            {
                TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.ERROR, string.Format("Unable to save configuration file '{0}': {1}", fileName, ex.Message));
                return false;
            }
        }

        public void Dispose()
        {
            // The Commit result is dropped here, so a failed save on dispose shows only in the
            // trace.
            if (CommitOnUnload)
                Commit();
        }
    }
}
