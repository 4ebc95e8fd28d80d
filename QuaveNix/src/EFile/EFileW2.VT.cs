/*
 * Files VT W-2s with the shared W-2 writer unchanged, setting just the state being filed and the
 * website returned in the response.
 */
namespace QuaveNix.EFile
{
    public class EFileW2_VT : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "VT";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://tax.vermont.gov/business-and-corp/withholding-tax/instructions";
            return eFileResponse;
        }
    }
}
