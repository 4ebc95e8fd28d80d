namespace QuaveNix.EFile
{
    /// <summary>
    /// Illinois uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_IL : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "IL";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www2.illinois.gov/rev/programs/electronicservices/Pages/electronicw2.aspx";
            return eFileResponse;
        }
    }
}
