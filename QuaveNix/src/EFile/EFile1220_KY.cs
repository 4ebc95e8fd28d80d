/*
 * Runs the base 1220 generator for Kentucky with K records turned off, then puts the state's
 * website on the returned response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_KY : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "KY";
            IncludeKRecords = false;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://revenue.ky.gov/";
            return eFileResponse;
        }
    }
}
