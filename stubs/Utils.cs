// Stand-in for the GeneXus .NET runtime (GxClasses), which no registry here serves: strings, messages, SDTs, event log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using GeneXus.Application;

namespace GeneXus.Utils
{
	public class msglist : List<string>
	{
		public void addItem(string text) => Add(text);
	}

	public static class StringUtil
	{
		public static string RTrim(string s) => s.TrimEnd();

		public static string Trim(string s) => s.Trim();

		public static string Upper(string s) => s.ToUpper();

		public static int StrCmp(string a, string b) => string.CompareOrdinal(a, b);

		public static string StringReplace(string s, string from, string to) => s.Replace(from, to);

		// start counts from 1; the result is clipped to the string.
		public static string Substring(string s, int start, int length)
		{
			int from = Math.Max(start - 1, 0);
			return from >= s.Length || length <= 0 ? "" : s.Substring(from, Math.Min(length, s.Length - from));
		}
	}

	public static class GXUtil
	{
		public static void SaveToEventLog(string source, Exception e) => Console.Error.WriteLine(source + ": " + e);
	}

	// The SDT's public properties, as XmlSerializer writes them.
	public class GxUserType
	{
		protected IGxContext context;

		/// <summary>
		/// In this stub, name and ns are ignored and the root is always the XmlRoot name, unlike
		/// GeneXus, whose ToXml uses them for the root element's name and namespace.
		/// </summary>
		public string ToXml(bool includeHeader, bool includeState, string name, string ns)
		{
			StringWriter text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = !includeHeader }))
				new XmlSerializer(GetType()).Serialize(writer, this);
			return text.ToString();
		}

		public void FromXml(string xml, msglist messages, string name, string ns)
		{
			if (string.IsNullOrEmpty(xml))
				return;
			object read = new XmlSerializer(GetType()).Deserialize(new StringReader(xml));
			foreach (PropertyInfo property in GetType().GetProperties())
				property.SetValue(this, property.GetValue(read));
		}
	}
}
