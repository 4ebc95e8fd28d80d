namespace QuaveNix.EFile
{
    /// <summary>
    /// Louisiana uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_LA : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "LA";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://revenue.louisiana.gov/";
            return eFileResponse;
        }
    }
}
