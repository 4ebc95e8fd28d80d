namespace QuaveNix.EFile
{
    /// <summary>
    /// Minnesota uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MN : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MN";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.revenue.state.mn.us/";
            return eFileResponse;
        }
    }
}
