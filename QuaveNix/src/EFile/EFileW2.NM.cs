namespace QuaveNix.EFile
{
    /// <summary>
    /// New Mexico uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_NM : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NM";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.tax.newmexico.gov/";
            return eFileResponse;
        }
    }
}
