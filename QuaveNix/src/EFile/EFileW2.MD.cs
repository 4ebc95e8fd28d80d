namespace QuaveNix.EFile
{
    /// <summary>
    /// Maryland uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MD : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MD";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://mdtaxconnect.gov";
            return eFileResponse;
        }
    }
}
