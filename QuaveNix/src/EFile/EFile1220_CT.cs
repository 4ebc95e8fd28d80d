/*
 * Sets StateBeingFiled to CT and turns IncludeKRecords on before the inherited CreateEFile does
 * the work, then adds the state's electronic filing web site to the returned response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_CT : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "CT";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://portal.ct.gov/DRS/TSC/1099-and-W-2-Filing/Secure-Electronic-filing-of-W-2-and-1099-Forms";
            return eFileResponse;
        }
    }
}
