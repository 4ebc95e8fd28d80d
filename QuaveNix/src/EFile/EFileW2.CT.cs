namespace QuaveNix.EFile
{
    /// <summary>
    /// Connecticut uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_CT : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "CT";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://portal.ct.gov/DRS/TSC/1099-and-W-2-Filing/Secure-Electronic-filing-of-W-2-and-1099-Forms";
            return eFileResponse;
        }
    }
}
