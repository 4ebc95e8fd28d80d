using System;
using System.Xml.Linq;
using System.Xml.XPath;

namespace QuaveNix {
	/// <summary>Helpers to read XML values with a fallback when they are missing</summary>
	public static class Xml {
        /// <summary>Find an element by an XPath expression. Guards against nulls as much as possible</summary>

        public static string GetElementValue(XElement parentElement, string xPath, string defaultValue) {
            // With a null parent the whole chain is null and the default is returned.
            var xElement = parentElement?.XPathSelectElement(xPath);
            // Value joins the text of all descendant nodes.
            if (xElement != null) { return xElement.Value; }
            return defaultValue;
        }

        /// <summary>Find an attribute with a given name. Guards against nulls as much as possible</summary>
        public static string GetAttributeValue(XElement parentElement, string attributeName, string defaultValue) {
            // Attribute matching is by exact name; a missing attribute returns the default.
            var xAttribute = parentElement?.Attribute(attributeName);
            if (xAttribute != null) { return xAttribute.Value; }
            return defaultValue;
        }
    }
}
