/*
 * Produces the "OH" 1220 file with K records on. Before the base run it lowercases the output
 * file's extension, so report.TXT becomes report.txt.
 */
using System;
using System.IO;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_OH : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "OH";
            IncludeKRecords = true;
            eFileRequest.Filename = Path.ChangeExtension(eFileRequest.Filename, Path.GetExtension(eFileRequest.Filename).ToLower());

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://tax.ohio.gov/";
            return response;
        }
    }
}
