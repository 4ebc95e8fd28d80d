namespace QuaveNix.EFile
{
    /// <summary>
    /// The District of Columbia uses the standard layout unchanged; only the state and website
    /// differ.
    /// </summary>
    public class EFileW2_DC : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "DC";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://mytax.dc.gov/";
            return eFileResponse;
        }
    }
}
