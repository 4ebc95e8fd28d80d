/*
 * Files VA W-2s entirely through the shared W-2 writer, setting only the state code and the
 * response's website.
 */
namespace QuaveNix.EFile
{
    public class EFileW2_VA : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "VA";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tax.virginia.gov/withholding-tax";
            return eFileResponse;
        }
    }
}
