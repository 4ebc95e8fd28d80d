namespace QuaveNix.EFile
{
    /// <summary>
    /// Indiana uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_IN : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "IN";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.in.gov/dor/";
            return eFileResponse;
        }
    }
}
