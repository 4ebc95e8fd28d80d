using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2024 : EFileIrisA2A
    {
    }
}
