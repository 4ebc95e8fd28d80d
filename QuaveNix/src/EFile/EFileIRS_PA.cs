namespace QuaveNix.EFile
{
    /// <summary>
    /// Pennsylvania takes the Publication 1220 layout for its 1099 uploads, without K records.
    /// </summary>
    public class EFileIRS_PA : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            // Both settings must be made before the base build, which reads them.
            StateBeingFiled = "PA";
            IncludeKRecords = false;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://mypath.pa.gov/";
            return eFileResponse;
        }
    }
}
