using System;
using System.Threading.Tasks;

using Windows.Storage;

using Windows.Data.Xml.Dom;

namespace Net.PelriNex.BarcodeSoftware.Actions
{
    public abstract class BaseOpenXMLAction : BaseAction
    {
        protected XmlDocument xmlDoc;

        /// <summary>
        /// doSetup()
        /// </summary>
        abstract protected void doSetup();

        /// <summary>
        /// BaseOpenXMLAction()
        /// </summary>
        public BaseOpenXMLAction()
        {

        }

        /// <summary>
        /// Load()
        /// </summary>
        /// <param name="subfolder"></param>
        /// <param name="filename"></param>
        public async Task Load(string subfolder, string filename)
        {
            // The returned task ends after xmlDoc is set and doSetup has run, and carries any
            // exception from a missing file to the caller.
            await LoadXml(await GetLocalFile(subfolder, filename));
        }

        /// <summary>
        /// LoadXml()
        /// </summary>
        /// <param name="file"></param>
        private async Task LoadXml(StorageFile file)
        {
            XmlLoadSettings loadSettings = new XmlLoadSettings();
            // DTD validation is off, so a document not matching its DTD still loads.
            loadSettings.ValidateOnParse = false;

            xmlDoc = await XmlDocument.LoadFromFileAsync(file, loadSettings);
            // doSetup runs only after xmlDoc holds the newly parsed document.
            doSetup();
        }

        /// <summary>
        /// GetLocalFile()
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected async Task<StorageFile> GetLocalFile(string folderName, string fileName)
        {
            // Files are read from the app's local data folder.
            StorageFolder folder = ApplicationData.Current.LocalFolder;

            // A null folderName looks for the file in the folder root; a missing folder or file
            // throws.
            if (folderName != null)
            {
                StorageFolder appFolder = await folder.GetFolderAsync(folderName);
                return await appFolder.GetFileAsync(fileName);
            }
            else
            {
                return await folder.GetFileAsync(fileName);
            }
        }
    }
}
