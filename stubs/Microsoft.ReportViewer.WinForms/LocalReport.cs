// A plain stand-in for Microsoft.ReportViewer.WinForms, written for this project (no real report layout
// rendering). LocalReport reads the RDLC definition only for its parameters, data sets (fields) and
// subreports, checks what the real one checks (a definition is there, parameters are declared, every data
// set has a data source) and renders the parameters and data rows as a plain document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Policy;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private const int MaxSubreportDepth = 10;
        private readonly Dictionary<string, ReportParameter> parameterValues = new Dictionary<string, ReportParameter>(StringComparer.Ordinal);
        private readonly RenderingExtension[] extensions =
            { new RenderingExtension("EXCELOPENXML"), new RenderingExtension("PDF"), new RenderingExtension("WORDOPENXML") };
        private readonly List<string> trustedModules = new List<string>();
        private readonly List<StrongName> fullTrustModules = new List<StrongName>();
        private PermissionSet basePermissions;
        private string embeddedResource;
        private Assembly callerAssembly;
        private byte[] loadedDefinition;
        private string displayName;
        private ReportDefinition definition;

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>
        /// The manifest resource name of the definition. It is looked up, when first needed, in the
        /// assembly that set this property, then the entry assembly, then every loaded assembly.
        /// </summary>
        public string ReportEmbeddedResource
        {
            get => embeddedResource;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                var caller = Assembly.GetCallingAssembly();
                if (value == embeddedResource && loadedDefinition == null) return;
                embeddedResource = value;
                callerAssembly = caller;
                loadedDefinition = null;
                Reset();
            }
        }

        /// <summary>The name set, or else the report's name (the resource name's last part, without .rdlc).</summary>
        public string DisplayName
        {
            get => string.IsNullOrEmpty(displayName) ? ReportName(embeddedResource) : displayName;
            set => displayName = value;
        }

        /// <summary>Reads the definition from the stream now (the stream may be closed afterwards).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadReportDefinition(Stream reportDefinition)
        {
            if (reportDefinition == null) throw new ArgumentNullException(nameof(reportDefinition));
            var caller = Assembly.GetCallingAssembly();
            using (var ms = new MemoryStream()) { reportDefinition.CopyTo(ms); loadedDefinition = ms.ToArray(); }
            embeddedResource = null;
            callerAssembly = caller;
            Reset();
        }

        public void SetParameters(ReportParameter parameter)
        {
            if (parameter == null) throw new ArgumentNullException(nameof(parameter));
            if (!Definition.Parameters.Any(p => p.Name == parameter.Name))
                throw new ArgumentException($"An attempt was made to set a report parameter '{parameter.Name}' that is not defined in this report.", nameof(parameter));
            parameterValues[parameter.Name] = parameter;
        }

        public ReportParameterInfoCollection GetParameters() =>
            new ReportParameterInfoCollection(Definition.Parameters.Select(p => new ReportParameterInfo(p.Name)).ToList());

        /// <summary>The same objects on every call, so a format hidden through m_isVisible stays hidden.</summary>
        public RenderingExtension[] ListRenderingExtensions() => extensions;

        /// <summary>
        /// This method and the two after it only record their argument. No report expression or
        /// custom code runs in this stub, so trusted modules and sandbox permissions change
        /// nothing. In ReportViewer they govern how report code is allowed to run.
        /// </summary>
        public void AddTrustedCodeModuleInCurrentAppDomain(string assemblyName) => trustedModules.Add(assemblyName);

        public void AddFullTrustModuleInSandboxAppDomain(StrongName assemblyName) => fullTrustModules.Add(assemblyName);

        public void SetBasePermissionsForSandboxAppDomain(PermissionSet permissions) => basePermissions = permissions;

        /// <summary>
        /// "PDF" gives a PDF, "EXCELOPENXML" (or "Excel") a one-sheet xlsx, each holding the title, the
        /// parameters ("Name: value") and one line per data row (the values of the fields the definition
        /// declares), then the same for each subreport. deviceInfo is not read.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            var kind = (format ?? "").ToUpperInvariant();
            // ReportViewer also renders WORDOPENXML and IMAGE. This stub throws for both, although
            // ListRenderingExtensions lists WORDOPENXML. "EXCEL" in ReportViewer gives a binary
            // .xls; here it gives the same xlsx as EXCELOPENXML.
            if (kind != "PDF" && kind != "EXCELOPENXML" && kind != "EXCEL")
                throw new ArgumentOutOfRangeException(nameof(format), format, "This stand-in renders PDF and EXCELOPENXML only.");
            var lines = new List<PlainDocument.Line> { new PlainDocument.Line(true, DisplayName) };
            var found = new List<Warning>();
            Collect(Definition, DataSources, parameterValues, lines, found, 0);
            encoding = null;
            streams = new string[0];
            warnings = found.ToArray();
            if (kind == "PDF")
            {
                mimeType = "application/pdf";
                fileNameExtension = "pdf";
                return PlainDocument.Pdf(DisplayName, lines);
            }
            mimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            fileNameExtension = "xlsx";
            return PlainDocument.Xlsx(lines);
        }

        private void Reset() { definition = null; parameterValues.Clear(); }

        private ReportDefinition Definition
        {
            get
            {
                if (definition != null) return definition;
                if (loadedDefinition != null)
                    return definition = ReportDefinition.Parse(new MemoryStream(loadedDefinition), DisplayName, null, null);
                var name = ReportName(embeddedResource);
                if (!string.IsNullOrEmpty(embeddedResource))
                    foreach (var assembly in Candidates(callerAssembly))
                        using (var stream = OpenResource(assembly, embeddedResource))
                            if (stream != null) return definition = ReportDefinition.Parse(stream, name, assembly, embeddedResource);
                throw new LocalProcessingException($"The report definition for report '{name}' has not been specified");
            }
        }

        private void Collect(ReportDefinition def, IList<ReportDataSource> sources, IDictionary<string, ReportParameter> values,
            List<PlainDocument.Line> lines, List<Warning> warnings, int depth)
        {
            foreach (var p in def.Parameters)
            {
                var value = values.TryGetValue(p.Name, out var set) ? string.Join(", ", set.Values.Cast<string>()) : p.Default;
                if (string.Equals(p.Name, "Watermark", StringComparison.OrdinalIgnoreCase))
                    value = string.IsNullOrEmpty(value) ? "" : "(image)";
                else if (value != null && value.Length > 200)
                    value = $"({value.Length} characters)";
                lines.Add(new PlainDocument.Line(false, $"{p.Name}: {value}"));
            }
            var missing = def.DataSets.FirstOrDefault(ds => !sources.Any(s => s.Name == ds.Name));
            if (missing != null)
            {
                var message = $"A data source instance has not been supplied for the data source '{missing.Name}'.";
                if (depth == 0) throw new LocalProcessingException(message);
                warnings.Add(new Warning("rsErrorExecutingSubreport", message));
                lines.Add(new PlainDocument.Line(false, "Error: Subreport could not be shown."));
                return;
            }
            foreach (var ds in def.DataSets)
            {
                var rows = Rows(sources.First(s => s.Name == ds.Name).Value).ToList();
                lines.Add(new PlainDocument.Line(true, $"{ds.Name} ({rows.Count} rows)"));
                lines.Add(new PlainDocument.Line(false, ds.Fields.Select(f => f.Name).ToArray()));
                var reported = new HashSet<string>();
                foreach (var row in rows)
                    lines.Add(new PlainDocument.Line(false, ds.Fields.Select(f =>
                    {
                        if (FieldValue(row, f.DataField, out var v)) return Text(v);
                        if (reported.Add(f.Name))
                            warnings.Add(new Warning("rsMissingFieldInDataSet", $"The data set '{ds.Name}' contains a definition for the Field '{f.Name}'. This field is missing from the returned result set from the data source."));
                        return "";
                    }).ToArray()));
            }
            foreach (var name in def.Subreports)
            {
                lines.Add(new PlainDocument.Line(true, "Subreport: " + name));
                var sub = depth < MaxSubreportDepth ? FindSubreport(def, name) : null;
                if (sub == null)
                {
                    warnings.Add(new Warning("rsErrorExecutingSubreport", $"The subreport '{name}' could not be found."));
                    lines.Add(new PlainDocument.Line(false, "Error: Subreport could not be shown."));
                    continue;
                }
                var args = new SubreportProcessingEventArgs(name);
                SubreportProcessing?.Invoke(this, args);
                // Subreports get an empty set of parameter values, so they show their defaults.
                // ReportViewer passes the values that the parent's subreport item sets for them.
                Collect(sub, args.DataSources, new Dictionary<string, ReportParameter>(), lines, warnings, depth + 1);
            }
        }

        /// <summary>Next to the parent's resource ("A.B.Parent.rdlc" → "A.B.Name.rdlc"), else any resource ending ".Name.rdlc".</summary>
        private ReportDefinition FindSubreport(ReportDefinition parent, string name)
        {
            var assemblies = Candidates(parent.Assembly ?? callerAssembly).ToList();
            var at = parent.Resource?.LastIndexOf("." + parent.Name + ".", StringComparison.Ordinal) ?? -1;
            if (at >= 0 && parent.Assembly != null)
            {
                var prefix = parent.Resource.Substring(0, at + 1);
                using (var s = OpenResource(parent.Assembly, prefix + name + ".rdlc"))
                    if (s != null) return ReportDefinition.Parse(s, name, parent.Assembly, prefix + name + ".rdlc");
            }
            foreach (var assembly in assemblies)
                foreach (var resource in assembly.GetManifestResourceNames())
                    if (resource.Equals(name + ".rdlc", StringComparison.OrdinalIgnoreCase) || resource.EndsWith("." + name + ".rdlc", StringComparison.OrdinalIgnoreCase))
                        using (var s = OpenResource(assembly, resource))
                            return ReportDefinition.Parse(s, name, assembly, resource);
            return null;
        }

        private static IEnumerable<Assembly> Candidates(Assembly first) =>
            new[] { first, Assembly.GetEntryAssembly() }.Concat(AppDomain.CurrentDomain.GetAssemblies())
                .Where(a => a != null && !a.IsDynamic).Distinct();

        private static Stream OpenResource(Assembly assembly, string name)
        {
            try { return assembly.GetManifestResourceStream(name); } catch (Exception) { return null; }
        }

        private static string ReportName(string resource)
        {
            if (string.IsNullOrEmpty(resource)) return "";
            var name = resource.EndsWith(".rdlc", StringComparison.OrdinalIgnoreCase) ? resource.Substring(0, resource.Length - 5) : resource;
            return name.Substring(name.LastIndexOf('.') + 1);
        }

        private static IEnumerable<object> Rows(object value)
        {
            switch (value)
            {
                case null: return Enumerable.Empty<object>();
                case DataView view: return view.Cast<object>();
                case DataTable table: return table.Rows.Cast<object>();
                case DataSet set: return set.Tables.Count > 0 ? set.Tables[0].Rows.Cast<object>() : Enumerable.Empty<object>();
                case string _: return new[] { value };
                case IEnumerable items: return items.Cast<object>();
                case IListSource source: return source.GetList().Cast<object>();
                default: return new[] { value };
            }
        }

        private static bool FieldValue(object row, string name, out object value)
        {
            value = null;
            if (row is DataRowView view) row = view.Row;
            switch (row)
            {
                case null: return false;
                case DataRow dataRow:
                    if (!dataRow.Table.Columns.Contains(name)) return false;
                    value = dataRow[name];
                    return true;
                case IDictionary dictionary:
                    if (!dictionary.Contains(name)) return false;
                    value = dictionary[name];
                    return true;
                case IDictionary<string, object> map:
                    return map.TryGetValue(name, out value);
            }
            var property = row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (property == null) return false;
            value = property.GetValue(row, null);
            return true;
        }

        private static string Text(object value) =>
            value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
    }

    /// <summary>What the stand-in reads from an RDLC (2008/2010/2016 namespaces alike, by local name).</summary>
    internal sealed class ReportDefinition
    {
        internal sealed class Parameter { public string Name, Default; }
        internal sealed class Field { public string Name, DataField; }
        internal sealed class DataSet { public string Name; public List<Field> Fields; }

        public string Name, Resource;
        public Assembly Assembly;
        public List<Parameter> Parameters;
        public List<DataSet> DataSets;
        public List<string> Subreports;

        public static ReportDefinition Parse(Stream stream, string name, Assembly assembly, string resource)
        {
            XElement root;
            try { root = XDocument.Load(stream).Root; }
            catch (Exception ex) { throw new LocalProcessingException($"The definition of the report '{name}' is invalid.", ex); }
            IEnumerable<XElement> All(XElement e, string local) => e.Descendants().Where(d => d.Name.LocalName == local);
            XElement Child(XElement e, string local) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == local);
            // Fields without a DataField child are left out here, such as calculated fields that
            // have a Value expression; ReportViewer evaluates them. No expression, filter,
            // grouping or sort in the definition is read at all.
            return new ReportDefinition
            {
                Name = name, Assembly = assembly, Resource = resource,
                Parameters = All(root, "ReportParameter").Select(p => new Parameter
                {
                    Name = (string)p.Attribute("Name"),
                    Default = Child(p, "DefaultValue")?.Descendants().FirstOrDefault(v => v.Name.LocalName == "Value")?.Value
                }).ToList(),
                DataSets = All(root, "DataSet").Where(d => d.Parent?.Name.LocalName == "DataSets").Select(d => new DataSet
                {
                    Name = (string)d.Attribute("Name"),
                    Fields = All(d, "Field").Where(f => Child(f, "DataField") != null)
                        .Select(f => new Field { Name = (string)f.Attribute("Name"), DataField = Child(f, "DataField").Value }).ToList()
                }).ToList(),
                Subreports = All(root, "Subreport").Select(s => Child(s, "ReportName")?.Value).Where(n => !string.IsNullOrEmpty(n)).ToList()
            };
        }
    }
}
