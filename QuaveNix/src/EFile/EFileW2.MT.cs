namespace QuaveNix.EFile
{
    /// <summary>
    /// Montana uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MT : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MT";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tap.dor.mt.gov";
            return eFileResponse;
        }
    }
}
