/*
 * Runs the base 1220 generator for Maine with K records included, then puts the state's website on
 * the returned response.
 */
namespace QuaveNix.EFile
{
    public class eFile1220_ME : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "ME";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.maine.gov/revenue/";
            return eFileResponse;
        }
    }
}
