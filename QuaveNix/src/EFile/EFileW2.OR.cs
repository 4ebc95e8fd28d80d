namespace QuaveNix.EFile
{
    /// <summary>
    /// Oregon uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_OR : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "OR";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.oregon.gov/DOR/programs/businesses/pages/iwire.aspx";
            return eFileResponse;
        }
    }
}
