namespace QuaveNix.EFile
{
    /// <summary>
    /// Mississippi uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MS : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MS";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.dor.ms.gov/business/pages/withholding-tax.aspx";
            return eFileResponse;
        }
    }
}
