/*
 * Strips every double-quote character from a string, keeping the other characters in order.
 */
namespace Net.PelriNex.BarcodeSoftware.Util
{
	class SkipQuotes
	{
		public SkipQuotes()
		{
		}

		public static string Skip(string input)
		{
			string result = "";
			for (int i = 0; i < input.Length; i++)
			{
				// Example: a"b becomes ab.
				if (input[i] == '"')
					continue;
				result = result + input[i];
			}
			return result;
		}
	}
}
