using QuaveNix.Data;
using QuaveNix.Printing.Reports;
using System.Data.Entity;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.UI;
using System.Xml.Linq;

namespace QuaveNix.EFile
{
	public class EFileAir2024_1095C : EFileAir2024
    {
        protected XNamespace pNamespace = "urn:us:gov:treasury:irs:msg:form1094-1095Ctransmitterupstreammessage";

        public EFileAir2024_1095C()
        {
            softwareId = "YOUR_1095C_SOFTWARE_ID";

        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            // Starting a new document here discards any earlier one, so this must run once before
            // the first filer.
            formsDocument = new XDocument(new XDeclaration("1.0", "UTF-8", null));
            var xDocument = new XElement(pNamespace + "Form109495CTransmittalUpstream",
                new XAttribute(XNamespace.Xmlns + "p", pNamespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "p1", p1Namespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "irs", irsNamespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xsi", xsiNamespace.NamespaceName),
                new XAttribute(xsiNamespace + "schemaLocation", "urn:us:gov:treasury:irs:msg:form1094-1095Ctransmitterupstreammessage " + SchemaDir + "/MSG/IRS-Form1094-1095CTransmitterUpstreamMessage.xsd"));
            formsDocument.Add(xDocument);
        }
    }
	
	}
