namespace QuaveNix.EFile
{
    public class EFile1220_FL : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            // Both settings must be made before the base build, which reads them.
            StateBeingFiled = "FL";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://taxapps.floridarevenue.com/";
            return eFileResponse;
        }
    }
}
