/*
 * Finds an XML data file for a write action. For six known file names, it caches the StorageFile
 * and its parsed XmlDocument in static fields on BaseOpenXMLActionAsync, so every action shares
 * one file handle and one document per name. Subclasses call GetLocalFile first, then edit xmlDoc,
 * which refers to that shared document, and read fileIndicator to tell which one it is. Each
 * cached value is fetched only while its static is still null.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Net.PelriNex.BarcodeSoftware;
using System;
using System.Threading.Tasks;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;



namespace Net.PelriNex.BarcodeSoftware.Actions
{
    public abstract class BaseWriteXMLActionAsync : BaseActionAsync
    {
        /// <summary>
        /// Set by GetLocalFile to say which file was resolved: 1 invoices, 2 companies, 3
        /// customers, 4 inventories, 5 quotes, 6 estimates. It stays 0 until a known name is
        /// resolved and keeps its last value for any other name.
        /// </summary>
        protected int fileIndicator = 0;
        /// <summary>
        /// Set only for the six known names, to the same instance held in the static cache, so
        /// changes made through it show in every action using that name; calls for other names
        /// leave it as it was.
        /// </summary>
        protected XmlDocument xmlDoc;
        public BaseWriteXMLActionAsync()
        {
        }

        /// <summary>
        /// With a null folderName the name is looked up straight in the local folder and neither
        /// xmlDoc nor fileIndicator changes. Otherwise, "quotes.xml" for example sets fileIndicator
        /// to 5, fetches and parses the file on the first call, and on later calls returns the
        /// cached file and document with no further awaits.
        /// </summary>
        protected async Task<StorageFile> GetLocalFile(string folderName, string fileName)
        {
            if (BaseOpenXMLActionAsync.localFolder == null)
            {
                BaseOpenXMLActionAsync.localFolder = ApplicationData.Current.LocalFolder;
            }
            if (folderName != null)
            {
                // Only the first non-null folderName is used: once the asset folder is cached, a
                // later call with another folderName still resolves against the first folder.
                if (BaseOpenXMLActionAsync.assetFolder == null)
                {
                    // If the folder is missing the await throws and the static stays null, so the
                    // next call tries again; the same holds for each file and document load below.
                    BaseOpenXMLActionAsync.assetFolder = await BaseOpenXMLActionAsync.localFolder.GetFolderAsync(folderName);
                }
            }
            else
            {
                return await BaseOpenXMLActionAsync.localFolder.GetFileAsync(fileName);
            }
            // Validation is turned off for parsing; these settings matter only when a document is
            // first loaded.
            XmlLoadSettings settings = new XmlLoadSettings();
            settings.ValidateOnParse = false;
            // Names are matched with exact, case-sensitive string comparison, so "Invoices.xml"
            // reaches the final branch and gets no cached document.
            if (fileName == "invoices.xml")
            {
                fileIndicator = 1;
                if(BaseOpenXMLActionAsync.invoicesFile == null)
                {
                    BaseOpenXMLActionAsync.invoicesFile = await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
                }
                if(BaseOpenXMLActionAsync.invoicesXmlDoc == null)
                {
                    // A document is parsed only once; later calls return the in-memory document,
                    // so edits to the file on disk after that are not seen through xmlDoc.
                    BaseOpenXMLActionAsync.invoicesXmlDoc = await XmlDocument.LoadFromFileAsync(BaseOpenXMLActionAsync.invoicesFile, settings);
                }
                xmlDoc = BaseOpenXMLActionAsync.invoicesXmlDoc;
                return BaseOpenXMLActionAsync.invoicesFile;
            }
            else if (fileName == "companies.xml")
            {
                fileIndicator = 2;
                if (BaseOpenXMLActionAsync.companiesFile == null)
                {
                    BaseOpenXMLActionAsync.companiesFile = await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
                }
                if (BaseOpenXMLActionAsync.companiesXmlDoc == null)
                {
                    BaseOpenXMLActionAsync.companiesXmlDoc = await XmlDocument.LoadFromFileAsync(BaseOpenXMLActionAsync.companiesFile, settings);
                }
                xmlDoc = BaseOpenXMLActionAsync.companiesXmlDoc;
                return BaseOpenXMLActionAsync.companiesFile;
            }
            else if (fileName == "customers.xml")
            {
                fileIndicator = 3;
                if (BaseOpenXMLActionAsync.customersFile == null)
                {
                    BaseOpenXMLActionAsync.customersFile = await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
                }
                if (BaseOpenXMLActionAsync.customersXmlDoc == null)
                {
                    BaseOpenXMLActionAsync.customersXmlDoc = await XmlDocument.LoadFromFileAsync(BaseOpenXMLActionAsync.customersFile, settings);
                }
                xmlDoc = BaseOpenXMLActionAsync.customersXmlDoc;
                return BaseOpenXMLActionAsync.customersFile;
            }
            else if (fileName == "inventories.xml")
            {
                fileIndicator = 4;
                if (BaseOpenXMLActionAsync.inventoryFile == null)
                {
                    BaseOpenXMLActionAsync.inventoryFile = await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
                }
                if (BaseOpenXMLActionAsync.inventoryXmlDoc == null)
                {
                    BaseOpenXMLActionAsync.inventoryXmlDoc = await XmlDocument.LoadFromFileAsync(BaseOpenXMLActionAsync.inventoryFile, settings);
                }
                xmlDoc = BaseOpenXMLActionAsync.inventoryXmlDoc;
                return BaseOpenXMLActionAsync.inventoryFile;
            }
            else if (fileName == "quotes.xml")
            {
                fileIndicator = 5;
                if (BaseOpenXMLActionAsync.quoteFile == null)
                {
                    BaseOpenXMLActionAsync.quoteFile = await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
                }
                if (BaseOpenXMLActionAsync.quoteXmlDoc == null)
                {
                    BaseOpenXMLActionAsync.quoteXmlDoc = await XmlDocument.LoadFromFileAsync(BaseOpenXMLActionAsync.quoteFile, settings);
                }
                xmlDoc = BaseOpenXMLActionAsync.quoteXmlDoc;
                return BaseOpenXMLActionAsync.quoteFile;
            }
            else if (fileName == "estimates.xml")
            {
                fileIndicator = 6;
                if (BaseOpenXMLActionAsync.estimateFile == null)
                {
                    BaseOpenXMLActionAsync.estimateFile = await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
                }
                if (BaseOpenXMLActionAsync.estimateXmlDoc == null)
                {
                    BaseOpenXMLActionAsync.estimateXmlDoc = await XmlDocument.LoadFromFileAsync(BaseOpenXMLActionAsync.estimateFile, settings);
                }
                xmlDoc = BaseOpenXMLActionAsync.estimateXmlDoc;
                return BaseOpenXMLActionAsync.estimateFile;
            }
            else
            {
                // Unknown names return the file with nothing loaded or cached, leaving xmlDoc and
                // fileIndicator from any earlier call.
                return await BaseOpenXMLActionAsync.assetFolder.GetFileAsync(fileName);
            }
        }
    }
}
