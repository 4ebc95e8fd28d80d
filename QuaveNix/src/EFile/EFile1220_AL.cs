/*
 * Sets StateBeingFiled to AL and turns IncludeKRecords on before the inherited CreateEFile runs,
 * then puts the state's filing web site on the response.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_AL : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "AL";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.revenue.alabama.gov";
            return eFileResponse;
        }
    }
}
