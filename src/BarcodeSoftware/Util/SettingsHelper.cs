/*
 * Declares an empty settings class with only a parameterless constructor.
 */
using System.Security.Cryptography.X509Certificates;

namespace Net.PelriNex.BarcodeSoftware.Util
{
	class SettingsHelper
	{
		public SettingsHelper()
		{
		}
	}
}
