namespace QuaveNix.EFile
{
    /// <summary>
    /// Ohio uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_OH : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "OH";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://tax.ohio.gov/";
            return eFileResponse;
        }
    }
}
