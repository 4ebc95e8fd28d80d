namespace QuaveNix.EFile
{
    /// <summary>
    /// Iowa uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_IA : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "IA";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tax.iowa.gov/efile-pay";
            return eFileResponse;
        }
    }
}
