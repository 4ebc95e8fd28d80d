namespace QuaveNix.EFile
{
    /// <summary>
    /// Idaho uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_ID : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "ID";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tax.idaho.gov/";
            return eFileResponse;
        }
    }
}
