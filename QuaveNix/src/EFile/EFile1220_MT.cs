/*
 * Runs the shared 1220 writer for state "MT" with K records included, then sets the response's web
 * site to the state's tax page.
 */
using System.Windows;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_MT : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MT";
            IncludeKRecords = true;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://tap.dor.mt.gov";
            return response;
        }
    }
}
