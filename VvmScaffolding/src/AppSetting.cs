/*
 * Reads settings from the ServiceReferences.ClientConfig XML file. It returns string values from
 * add elements by key, typed values converted from those strings, and the list of MenuItem
 * entries. Each call opens the file again and scans it forward, so nothing is cached between
 * calls.
 */
namespace VvmScaffolding
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Windows;

	public class AppSetting
	{
		private const string ConfigFile = "ServiceReferences.ClientConfig";

		/// <summary>
		/// Returns the value attribute of the first add element whose key attribute matches
		/// exactly, or an empty string if none matches. A matching element without a value
		/// attribute yields null.
		/// </summary>
		public static string GetAppSetting(string strKey)
		{
			string strValue = string.Empty;
			using XmlReader objXmlReader = XmlReader.Create(ConfigFile);
			objXmlReader.MoveToContent();

			while (objXmlReader.Read())
			{
				if (objXmlReader.NodeType == XmlNodeType.Element)
				{
					if (objXmlReader.Name == "add")
					{
						if (objXmlReader.HasAttributes)
						{
							string strKeyElement = objXmlReader.GetAttribute("key");
							if (!string.IsNullOrEmpty(strKeyElement) && strKeyElement == strKey)
							{
								strValue = objXmlReader.GetAttribute("value");
								break;
							}
						}
					}
				}
			}

			return strValue;
		}

		/// <summary>
		/// Returns defaultVal when the setting is missing or empty, or when reading or converting
		/// throws. Conversion uses en-US culture, so "1.5" becomes 1.5 for a double.
		/// </summary>
		public static T GetAppSetting<T>(string key, T defaultVal)
		{
			T value = defaultVal;

			try
			{
				string strValue = GetAppSetting(key);
				
				if (!string.IsNullOrEmpty(strValue))
				{
					value = (T)Convert.ChangeType(strValue, typeof(T), new System.Globalization.CultureInfo("en-US"));
				}
			}
			catch
			{
				value = defaultVal;
			}

			return value;
		}

		/// <summary>
		/// Collects MenuItem elements in document order. Once at least one has been found, the next
		/// element of any other name ends the scan, so only the first run of MenuItem entries is
		/// returned.
		/// </summary>
		public static List<ThreeSringHolder> GetMenuItems()
		{
			var items = new List<ThreeSringHolder>();

			using XmlReader objXmlReader = XmlReader.Create(ConfigFile);
			objXmlReader.MoveToContent();

			while (objXmlReader.Read())
			{
				if (objXmlReader.NodeType == XmlNodeType.Element)
				{
					if (objXmlReader.Name == "MenuItem")
					{
						string name = objXmlReader.GetAttribute("Name");
						string view = objXmlReader.GetAttribute("View");
						string viewModel = objXmlReader.GetAttribute("ViewModel");

						var three = new ThreeSringHolder(name, view, viewModel);
						items.Add(three);
					}
					else
					{
						if (items.Count > 0)
						{
							break;
						}
					}
				}
			}

			return items;
		}
	}
}
