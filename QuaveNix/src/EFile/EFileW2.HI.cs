namespace QuaveNix.EFile
{
    /// <summary>
    /// Hawaii uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_HI : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "HI";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tax.hawaii.gov/eservices/";
            return eFileResponse;
        }
    }
}
