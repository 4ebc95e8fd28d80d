/*
 * Sets StateBeingFiled to HI and turns IncludeKRecords off before the inherited CreateEFile runs,
 * then adds the state's e-services web site to the returned response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_HI : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "HI";
            IncludeKRecords = false;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tax.hawaii.gov/eservices/";
            return eFileResponse;
        }
    }
}
