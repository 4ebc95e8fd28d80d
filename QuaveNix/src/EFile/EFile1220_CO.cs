/*
 * Sets StateBeingFiled to CO and turns IncludeKRecords on before the inherited CreateEFile runs,
 * then adds the state's filing web site to the returned response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_CO : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "CO";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.colorado.gov/revenueonline";
            return eFileResponse;
        }
    }
}
