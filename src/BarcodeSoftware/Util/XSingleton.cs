/*
 * Keeps application-wide state in one instance created when the type initializes; the private
 * constructor leaves Instance as the only access, shared by every caller.
 */
using Microsoft.UI.Xaml;

namespace Net.PelriNex.BarcodeSoftware.Util
{
	class XSingleton
	{
        public Window currentWindow;

        public bool Covered = false;

        private string _logoCopiedFileName;
        public string LogoCopiedFileName
        {
            get
            {
                return _logoCopiedFileName;
            }
            set
            {
                this._logoCopiedFileName = value;
            }
        }

        /// <summary>
        /// Edition, export type and family start as these defaults and are public fields any caller
        /// can overwrite.
        /// </summary>
        public string Edition = "Trial";

        public string ExportType = "TrueType";

        public string Family = "Full";

        private XSingleton()
        {
        }

        private static XSingleton instance = new XSingleton();
        public static XSingleton Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
