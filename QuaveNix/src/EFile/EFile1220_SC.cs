/*
 * Runs the shared 1220 writer for state "SC" with K records included, then sets the response's web
 * site to the state's tax page.
 */
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_SC : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "SC";
            IncludeKRecords = true;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://dor.sc.gov/tax";
            return response;
        }
    }
}
