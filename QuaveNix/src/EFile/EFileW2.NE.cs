namespace QuaveNix.EFile
{
    /// <summary>
    /// Nebraska uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_NE : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NE";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://revenue.nebraska.gov";
            return eFileResponse;
        }
    }
}
