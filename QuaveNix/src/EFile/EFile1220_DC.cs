/*
 * Sets StateBeingFiled to DC and turns IncludeKRecords off before the inherited CreateEFile runs,
 * then puts the state's web site on the response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_DC : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "DC";
            IncludeKRecords = false;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://mytax.dc.gov/";
            return eFileResponse;
        }
    }
}
