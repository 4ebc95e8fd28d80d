namespace QuaveNix.EFile
{
    /// <summary>
    /// New Jersey uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_NJ : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NJ";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.state.nj.us/treasury/revenue/swdev.shtml";
            return eFileResponse;
        }
    }
}
