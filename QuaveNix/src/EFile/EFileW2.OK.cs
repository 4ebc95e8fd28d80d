namespace QuaveNix.EFile
{
    /// <summary>
    /// Oklahoma uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_OK : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "OK";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.ok.gov/tax/";
            return eFileResponse;
        }
    }
}
