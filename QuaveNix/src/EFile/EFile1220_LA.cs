/*
 * Builds a Louisiana 1220 e-file by setting the state options, running the shared base generation
 * and then attaching the state's revenue site.
 */
namespace QuaveNix.EFile
{
    public class EFile1220_LA : QuaveNix.EFile.EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "LA";
            IncludeKRecords = true;

            // The two settings above are assigned first so this call runs with them.
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://revenue.louisiana.gov/";

            return eFileResponse;
        }
    }
}
