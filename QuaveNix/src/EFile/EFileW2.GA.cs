namespace QuaveNix.EFile
{
    /// <summary>
    /// Georgia uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_GA : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "GA";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://dor.georgia.gov/instructional-documents";
            return eFileResponse;
        }
    }
}
