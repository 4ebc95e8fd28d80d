/*
 * Sets StateBeingFiled to AZ and turns IncludeKRecords on before the inherited CreateEFile runs,
 * then puts the state's filing web site on the response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_AZ : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "AZ";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.aztaxes.gov/";
            return eFileResponse;
        }
    }
}
