namespace QuaveNix.EFile
{
    /// <summary>
    /// Maine uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_ME : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "ME";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.maine.gov/revenue/";
            return eFileResponse;
        }
    }
}
