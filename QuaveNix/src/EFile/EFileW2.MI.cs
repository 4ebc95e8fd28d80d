namespace QuaveNix.EFile
{
    /// <summary>
    /// Michigan uses the standard layout unchanged; only the state and website differ.
    /// </summary>
    public class EFileW2_MI : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MI";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.michigan.gov/taxes/business-taxes/incomestatement/income-record-form-remittance-guide";
            return eFileResponse;
        }
    }
}
