using Data = QuaveNix.Data;
using Utilities = QuaveNix.Utilities;

namespace QuaveNix.EFile
{
  /// <summary>
  /// Files tax year 2024 under the ty24 namespace and schema folder.
  /// </summary>
  public class EFileAir2024 : EFileAir
  {
    public EFileAir2024()
    {
      p1Namespace = "urn:us:gov:treasury:irs:ext:aca:air:ty24";
      SchemaDir = "..";
    }

    public override EFileResponse CreateEFile(EFileRequest eFileRequest)
    {
      // Every request through this class is overwritten to be for year 2024, whatever the caller
      // set.
      eFileRequest.YearToFile = 2024;
      return base.CreateEFile(eFileRequest);
    }
  }
}
