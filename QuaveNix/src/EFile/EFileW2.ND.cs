namespace QuaveNix.EFile
{
    /// <summary>
    /// North Dakota uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_ND : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "ND";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.nd.gov/tax/";
            return eFileResponse;
        }
    }
}
