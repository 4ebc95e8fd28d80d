/*
 * Builds a Minnesota 1220 e-file by setting the state options before the shared base run and
 * adding the state's website afterward.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_MN : QuaveNix.EFile.EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MN";
            IncludeKRecords = true;

            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            // Assigned after the base call, so it replaces any WebSite value the response already
            // held.
            eFileResponse.WebSite = "https://www.revenue.state.mn.us/";

            return eFileResponse;
        }
    }
}
