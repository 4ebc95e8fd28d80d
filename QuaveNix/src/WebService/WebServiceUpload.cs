using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace QuaveNix.WebService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void AddFormRequestsCompletedEventHandler(object sender, AddFormRequestsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void GetFormsDateConfirmedCompletedEventHandler(object sender, GetFormsDateConfirmedCompletedEventArgs e);
}

#pragma warning restore 1591
