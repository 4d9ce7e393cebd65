/*
 * Gives write actions an XmlDocument field and a helper that finds a file in the local app data
 * folder, optionally inside a named subfolder.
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
    public abstract class BaseWriteXMLAction : BaseAction {

        protected XmlDocument xmlDoc;

        public BaseWriteXMLAction() : base() { }

        async protected Task<StorageFile> GetLocalFile(string folderName, string fileName) {
            StorageFolder localFolder = ApplicationData.Current.LocalFolder;
            if(folderName != null) {
                // The subfolder and file are looked up again on each call, with nothing cached.
                return await (await localFolder.GetFolderAsync(folderName)).GetFileAsync(fileName);
            } else
                return await localFolder.GetFileAsync(fileName);
        }
    }
}
