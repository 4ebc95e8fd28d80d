namespace QuaveNix.EFile
{
    /// <summary>
    /// North Carolina uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_NC : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NC";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.ncdor.gov/";
            return eFileResponse;
        }
    }
}
