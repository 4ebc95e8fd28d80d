namespace QuaveNix.EFile
{
    /// <summary>
    /// Kentucky uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_KY : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "KY";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://revenue.ky.gov/";
            return eFileResponse;
        }
    }
}
