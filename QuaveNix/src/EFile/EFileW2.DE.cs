namespace QuaveNix.EFile
{
    /// <summary>
    /// Delaware uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_DE : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "DE";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://revenue.delaware.gov/";
            return eFileResponse;
        }
    }
}
