/*
 * Splits text on semicolons but keeps semicolons inside double quotes, and drops the quotes
 * themselves. For example, a;"b;c";d gives a, b;c and d, and a trailing ';' adds a final empty
 * part.
 */
using System.Collections.Generic;
using System.Linq;

namespace mobileControl.Helper
{
	public static class TpsHelper
	{
		public static string[] TPSSplitter(string data)
		{
			var parts = new List<string>();
			bool inText = false;
			string part = "";
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] == ';' && !inText)
				{
					parts.Add(part);
					part = "";
				}
				else if (data[i] == '"')
				{
					inText = !inText;
				}
				else
				{
					part += data[i];
				}
			}
			parts.Add(part);

			return parts.ToArray();
		}
	}
}
