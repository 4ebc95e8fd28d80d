namespace QuaveNix.EFile
{
    /// <summary>
    /// Massachusetts uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MA : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MA";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://mtc.dor.state.ma.us/mtc";
            return eFileResponse;
        }
    }
}
