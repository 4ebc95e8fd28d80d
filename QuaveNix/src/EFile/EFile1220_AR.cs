/*
 * Sets StateBeingFiled to AR and turns IncludeKRecords on before the inherited CreateEFile runs,
 * then adds the state's filing web site to the returned response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_AR : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "AR";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.dfa.arkansas.gov/cba/businesses";
            return eFileResponse;
        }
    }
}
