/*
 * Extension helpers for LINQ to XML that find or create child elements and set or remove element
 * values, plus one for System.Xml attributes; the form builders rely on them to reuse elements and
 * to leave empty values out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace QuaveNix.EFile
{
	internal static class Ext
	{
		/// <summary>
		/// When check is set, the search covers all descendants, not only direct children. A new
		/// element is always appended as a direct child, and the result is null when nothing is
		/// found and add is false.
		/// </summary>
		public static XElement CreateChildElement(this XElement parentElement, XName name, bool check = true, bool add = true)
		{
			XElement result = null;
			if (check)
			{
				result = parentElement.Descendants().FirstOrDefault(e => e.Name == name);
			}
			if (result == null && add)
			{
				result = new XElement(name);
				parentElement.Add(result);
			}
			return result;
		}

		/// <summary>
		/// overwriteExisting is passed as check, so false always creates a new element.
		/// </summary>
		public static XElement CreateChildElement(this XElement parentElement, XName name, bool overwriteExisting)
		{
			return parentElement.CreateChildElement(name, overwriteExisting, true);
		}

		/// <summary>
		/// Returns the element now holding the value, or null when nothing was written.
		/// </summary>
		public static XElement SetChildElementValue(this XElement parentElement, XName name, string value, bool allowEmptyString = false)
		{
			// An empty value never creates an element; an existing one is removed unless
			// allowEmptyString is set.
			XElement result = parentElement.CreateChildElement(name, true, !string.IsNullOrEmpty(value));
			if (result != null)
			{
				if (allowEmptyString || !string.IsNullOrEmpty(value))
				{
 					result.Value = value;
				}
				else
				{
					result.Remove();
					result = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Applies only to XmlNode, so calls on XElement never reach it. An empty value removes the
		/// attribute unless createIfEmpty is set.
		/// </summary>
		public static XmlAttribute SetAttributeValue(this XmlNode parentNode, string name, string value, bool createIfEmpty = false)
		{
			XmlAttribute result = parentNode.Attributes[name];
			if (result == null)
			{
				if (createIfEmpty || !string.IsNullOrEmpty(value))
				{
					result = parentNode.Attributes.Append(parentNode.OwnerDocument.CreateAttribute(name));
				}
			}
			if (createIfEmpty || !string.IsNullOrEmpty(value))
			{
				result.Value = value;
			}
			else
			{
				parentNode.Attributes.Remove(result);
				result = null;
			}
			return result;
		}

	}
}
