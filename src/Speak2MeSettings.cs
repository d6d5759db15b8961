/*
 * Keeps named true/false settings in an XML file whose root element holds Setting elements with
 * Name and Value attributes. SettingsFile loads or creates the file once. It looks settings up by
 * XPath on the in-memory document and saves the whole document after each write that changes a
 * value. Speak2MeSettings opens one shared instance the first time the type is used and exposes
 * two flags over it, each defaulting to true.
 */
using System;

namespace OutlookOutloud
{
	public class SettingsFile
	{
		private const String VALUE = "Value";
		private const String NAME = "Name";
		private const String SETTING = "Setting";
		private const String FIND_START = "descendant::Setting[@Name='";
		private const String FIND_END = "']";
		private String filePath;
		private System.Xml.XmlNode rootNode;
		private System.Xml.XmlDocument xmlDoc;

		public SettingsFile(String aFilePath)
		{
			filePath = aFilePath;
			// Any failure here is swallowed; a file that can't be read or made leaves an empty
			// document, so reads give the defaults and a write tries to save it again.
			try
			{
				xmlDoc = new System.Xml.XmlDocument();
				try
				{
					// A file that exists but is not well-formed XML throws something other than
					// FileNotFoundException, so the outer catch runs with rootNode still null and
					// a fresh in-memory document replaces it.
					xmlDoc.Load(filePath);
				}
				catch (System.IO.FileNotFoundException)
				{
					// A missing file is first written out holding only an empty Root element and
					// then loaded, so the document has a root element to append settings to.
					System.Xml.XmlTextWriter w = new System.Xml.XmlTextWriter(filePath, System.Text.Encoding.UTF8);
					w.Formatting = System.Xml.Formatting.Indented;
					w.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					w.WriteStartElement("Root");
					w.Close();
					xmlDoc.Load(filePath);
				}
				rootNode = xmlDoc.DocumentElement;
				// If this save throws, rootNode is already set, so the outer catch keeps the
				// loaded document instead of replacing it.
				xmlDoc.Save(filePath);
			}
			catch (Exception)
			{
				if (rootNode == null)
				{
					xmlDoc = new System.Xml.XmlDocument();
					rootNode = xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
				}
			}
		}

		public bool getBooleanSetting(String aSettingName, bool aDefault)
		{
			// Holds the text of the opposite of the default, and only an exact, case-sensitive
			// match flips the result. With aDefault true, a stored "false" gives false, while a
			// missing setting, "" or "False" all give true.
			String defaultString = (aDefault? "false" : "true");
			String result = getSetting(aSettingName, "");
			if ( defaultString.Equals(result))
				return !aDefault;
			return aDefault;
		}


		public void setBooleanSetting(String aSettingName, bool aValue)
		{
			// Reading with !aValue as the default means a missing setting never counts as a match,
			// so it is always written. A stored value that already equals aValue skips the save.
			if( getBooleanSetting(aSettingName, !aValue) != aValue)
			{
				String valueString = (aValue? "true" : "false");
				writeSetting(aSettingName, valueString);
			}
		}

		private System.Xml.XmlElement getElement(String aNodeName)
		{
			try
			{
				// Builds, for example, descendant::Setting[@Name='SpeakOnMove'] and takes the
				// first match in document order. A name containing an apostrophe makes the
				// expression invalid, so the throw is swallowed and null is returned.
				String search = FIND_START + aNodeName + FIND_END;
				System.Xml.XmlNode node = xmlDoc.SelectSingleNode(search);
				return (System.Xml.XmlElement) node;
			}
			catch
			{
				// DO NOTHING
			}

			return null;
		}

		private String getSetting(String aSettingName, String aDefaultValue)
		{
			System.Xml.XmlElement element = getElement(aSettingName);
			if (element != null)
				return element.GetAttribute(VALUE);
			return aDefaultValue;
		}

		private void writeSetting(String aSettingName, String aValue)
		{
			System.Xml.XmlElement element = getElement(aSettingName);
			if ( element == null)
			{
				element = xmlDoc.CreateElement(SETTING);
				element.SetAttribute(NAME, aSettingName);
				rootNode.AppendChild(element);
			}
			element.SetAttribute(VALUE, aValue);
			// Every changed value rewrites the whole file, and unlike in the constructor, a
			// failure here is not caught.
			xmlDoc.Save(filePath);
		}
	}

	class Speak2MeSettings
	{
		private static SettingsFile theFile;
		private static readonly String SPEAK_ON_MOVE_STRING = "SpeakOnMove";
		private static readonly String SPEAK_MAIL_INFO_STRING = "SpeakMailInfo";

		public static bool SPEAK_ON_MOVE
		{
			get
			{
				return theFile.getBooleanSetting(SPEAK_ON_MOVE_STRING, true);
			}
			set
			{
				theFile.setBooleanSetting(SPEAK_ON_MOVE_STRING, value);
			}
		}

		public static bool SPEAK_MAIL_INFO
		{
			get
			{
				return theFile.getBooleanSetting(SPEAK_MAIL_INFO_STRING, true);
			}
			set
			{
				theFile.setBooleanSetting(SPEAK_MAIL_INFO_STRING, value);
			}
		}

		static Speak2MeSettings()
		{
			// The path is relative, so the file is resolved against the process's current
			// directory when the type is first used.
			theFile = new SettingsFile("Speak2MeSettings.Xml");
		}
	}
}
