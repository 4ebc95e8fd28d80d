/*
 * Runs the shared 1220 writer for state "KS" without K records, then sets the response's web site
 * to the state's tax page.
 */
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_KS : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "KS";
            IncludeKRecords = false;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "http://www.ksrevenue.org/business.html";
            return response;
        }
    }
}
