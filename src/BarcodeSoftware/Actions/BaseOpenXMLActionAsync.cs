/*
 * Loads XML data files from the app's local data folder into a shared XmlDocument and then hands
 * control to a subclass hook. Load first calls GetLocalFile, which finds the StorageFile and
 * records in fileIndicator which of six known names was asked for. LoadXml then reads that
 * indicator to pick a static cache slot, parses the file only when that slot is empty, points
 * xmlDoc at it and returns doSetup's result. The static file and document fields are shared by
 * every instance and subclass, so a known file is located and parsed on its first load and reused
 * after that.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Net.PelriNex.BarcodeSoftware.Value;
using Windows.ApplicationModel;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.Data.Xml.Dom;

namespace Net.PelriNex.BarcodeSoftware.Actions {
    /// <summary>
    /// Subclasses supply doSetup, which runs against xmlDoc after Load has filled it.
    /// </summary>
    public abstract class BaseOpenXMLActionAsync : BaseActionAsync {

        /// <summary>
        /// Set by LoadXml; for the six known files it is the same object as the static cache, so
        /// changes made through it are seen by every other action using that file.
        /// </summary>
        protected XmlDocument xmlDoc;
        /// <summary>
        /// The local app data folder, where the data files are read from.
        /// </summary>
        public static StorageFolder localFolder = ApplicationData.Current.LocalFolder;
        /// <summary>
        /// Resolved from localFolder on the first GetLocalFile call with a folder name, then kept
        /// for later calls.
        /// </summary>
        public static StorageFolder assetFolder;
        /// <summary>
        /// Null until the matching name is first requested; GetLocalFile fills each of these
        /// lazily.
        /// </summary>
        public static StorageFile invoicesFile;
        public static StorageFile companiesFile;
        public static StorageFile customersFile;
        public static StorageFile inventoryFile;
        public static StorageFile quoteFile;
        public static StorageFile estimateFile;
        /// <summary>
        /// Parsed documents cached by LoadXml, each filled from the matching file field's
        /// StorageFile on its first load.
        /// </summary>
        public static XmlDocument invoicesXmlDoc;
        public static XmlDocument companiesXmlDoc;
        public static XmlDocument customersXmlDoc;
        public static XmlDocument inventoryXmlDoc;
        public static XmlDocument quoteXmlDoc;
        public static XmlDocument estimateXmlDoc;

        /// <summary>
        /// Set by GetLocalFile and read by LoadXml: 1 invoices, 2 companies, 3 customers, 4
        /// inventories, 5 quotes, 6 estimates, 0 for any other file.
        /// </summary>
        private int fileIndicator;

        public BaseOpenXMLActionAsync() : base() { }

        /// <summary>
        /// Called by LoadXml once xmlDoc is set; its result becomes the result of Load.
        /// </summary>
        abstract protected ValueObject doSetup();

        /// <summary>
        /// GetLocalFile must complete before LoadXml, because LoadXml reads the fileIndicator that
        /// GetLocalFile has just written.
        /// </summary>
        public async Task<ValueObject> Load(string subfolder, string filename) {
            return await LoadXml(await GetLocalFile(subfolder, filename));
        }

        async private Task<ValueObject> LoadXml(StorageFile file) {
            // DTD validation is turned off for every parse here.
            XmlLoadSettings xlSettings = new XmlLoadSettings { ValidateOnParse = false };
            // With indicator 0, meaning an unknown file or a null folder, the file is parsed on
            // every call and not cached.
            if (this.fileIndicator == 1) {
                // Example: the first load of invoices.xml finds this null and parses the file; a
                // second load skips parsing and reuses the same document.
                if (BaseOpenXMLActionAsync.invoicesXmlDoc == null) {
                    BaseOpenXMLActionAsync.invoicesXmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
                }
                this.xmlDoc = BaseOpenXMLActionAsync.invoicesXmlDoc;
            } else if (this.fileIndicator == 2) {
                if (BaseOpenXMLActionAsync.companiesXmlDoc == null) {
                    BaseOpenXMLActionAsync.companiesXmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
                }
                this.xmlDoc = BaseOpenXMLActionAsync.companiesXmlDoc;
            } else if (this.fileIndicator == 3) {
                if (BaseOpenXMLActionAsync.customersXmlDoc == null) {
                    BaseOpenXMLActionAsync.customersXmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
                }
                this.xmlDoc = BaseOpenXMLActionAsync.customersXmlDoc;
            } else if (this.fileIndicator == 4) {
                if (BaseOpenXMLActionAsync.inventoryXmlDoc == null) {
                    BaseOpenXMLActionAsync.inventoryXmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
                }
                this.xmlDoc = BaseOpenXMLActionAsync.inventoryXmlDoc;
            } else if (this.fileIndicator == 5) {
                if (BaseOpenXMLActionAsync.quoteXmlDoc == null) {
                    BaseOpenXMLActionAsync.quoteXmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
                }
                this.xmlDoc = BaseOpenXMLActionAsync.quoteXmlDoc;
            } else if (this.fileIndicator == 6) {
                if (BaseOpenXMLActionAsync.estimateXmlDoc == null) {
                    BaseOpenXMLActionAsync.estimateXmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
                }
                this.xmlDoc = BaseOpenXMLActionAsync.estimateXmlDoc;
            } else {
                this.xmlDoc = await XmlDocument.LoadFromFileAsync(file, xlSettings);
            }
            // Runs after xmlDoc is assigned on every branch, so doSetup always sees the document
            // for the requested file.
            return this.doSetup();
        }

        /// <summary>
        /// fileIndicator starts at 0 and stays 0 for a null folder name, which reads straight from
        /// the local folder, and for a name outside the six.
        /// </summary>
        async protected Task<StorageFile> GetLocalFile(string folderName, string fileName) {
            // Reset first so an indicator left from an earlier call on this instance cannot select
            // the wrong cache.
            this.fileIndicator = 0;
            if(folderName != null) { 
                if(assetFolder == null) {
                    // folderName is actually subfolderName in this case
                    assetFolder = await localFolder.GetFolderAsync(folderName);
                }
                // Names are compared exactly and case-sensitively, so "Invoices.xml" takes the
                // final else branch, keeps indicator 0 and is fetched and parsed without caching.
                if(fileName == "invoices.xml") {
                    this.fileIndicator = 1;
                    if(invoicesFile == null) {
                        invoicesFile = await assetFolder.GetFileAsync(fileName);
                    }
                    return invoicesFile;
                } else if(fileName == "companies.xml") {
                    this.fileIndicator = 2;
                    if(companiesFile == null) {
                        companiesFile = await assetFolder.GetFileAsync(fileName);
                    }
                    return companiesFile;
                } else if(fileName == "customers.xml") {
                    this.fileIndicator = 3;
                    if(customersFile == null) {
                        customersFile = await assetFolder.GetFileAsync(fileName);
                    }
                    return customersFile;
                } else if(fileName == "inventories.xml") {
                    this.fileIndicator = 4;
                    if(inventoryFile == null) {
                        inventoryFile = await assetFolder.GetFileAsync(fileName);
                    }
                    return inventoryFile;
                } else if(fileName == "quotes.xml") {
                    this.fileIndicator = 5;
                    if(quoteFile == null) {
                        quoteFile = await assetFolder.GetFileAsync(fileName);
                    }
                    return quoteFile;
                } else if(fileName == "estimates.xml") {
                    this.fileIndicator = 6;
                    if(estimateFile == null) {
                        estimateFile = await assetFolder.GetFileAsync(fileName);
                    }
                    return estimateFile;
                } else {
                    // Other names are fetched on every call without caching.
                    return await assetFolder.GetFileAsync(fileName);
                }
            } else
                return await localFolder.GetFileAsync(fileName);
        }
    }
}
