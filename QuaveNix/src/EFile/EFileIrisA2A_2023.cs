namespace QuaveNix.EFile
{
    /// <summary>
    /// IRIS XML for tax year 2023: the 2024 generator, the nearest year, whose forms and manifest
    /// take the tax year from the request.
    /// </summary>
    public class EFileIrisA2A_2023 : EFileIrisA2A_2024
    {
    }
}
