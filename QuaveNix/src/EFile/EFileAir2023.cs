namespace QuaveNix.EFile
{
  /// <summary>
  /// Files tax year 2023 with the ty23 extension namespace.
  /// </summary>
  public class EFileAir2023 : EFileAir
  {
    public EFileAir2023()
    {
      p1Namespace = "urn:us:gov:treasury:irs:ext:aca:air:ty23";
      SchemaDir = "..";
    }

    public override EFileResponse CreateEFile(EFileRequest eFileRequest)
    {
      // Overwrites the caller's year, so every filing through this class is for 2023.
      eFileRequest.YearToFile = 2023;
      return base.CreateEFile(eFileRequest);
    }
  }
}
