/*
 * Builds a New Mexico 1220 e-file with K records enabled, reusing the base generation and then
 * setting the state's website.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_NM : QuaveNix.EFile.EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NM";
            IncludeKRecords = true;

            // StateBeingFiled and IncludeKRecords must be set before this call for it to use them.
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.tax.newmexico.gov/";

            return eFileResponse;
        }
    }
}
