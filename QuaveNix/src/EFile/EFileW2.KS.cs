namespace QuaveNix.EFile
{
    /// <summary>
    /// Kansas uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_KS : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "KS";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.ksrevenue.org/business.html";
            return eFileResponse;
        }
    }
}
