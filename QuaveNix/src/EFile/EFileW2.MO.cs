namespace QuaveNix.EFile
{
    /// <summary>
    /// Missouri uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MO : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MO";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://dor.mo.gov/";
            return eFileResponse;
        }
    }
}
