/*
 * The AZ variant of the W-2 file sets only the state code and website; all record formatting is
 * inherited.
 */
using QuaveNix.Data;

namespace QuaveNix.EFile
{
	public class EFileW2_AZ: EFileW2
	{
		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			StateBeingFiled = "AZ";
			var response = base.CreateEFile(eFileRequest);
			response.WebSite = "https://azdor.gov/businesses-arizona/withholding-tax/employer-withholding-filing-obligations";
			return response;
		}
	}
}
