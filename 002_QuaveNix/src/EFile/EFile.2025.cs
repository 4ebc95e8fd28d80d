using QuaveNix.Data;
using System.Data.Entity;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.UI;
using QuaveNix.Printing.Reports;

namespace QuaveNix.EFile
{
	// EFileAir - 2025
    public class EFileAir2025 : EFileAir
	{

	}

	// EFile1095B - 2025
	public class EFileAir2025_1095B : EFileAir2025
	{

	}

	// EFile1095C - 2025
	public class EFileAir2025_1095C : EFileAir2025
	{

	}

	// EFileIrisA2A - 2025
	public class EFileIrisA2A : EFile
	{

	}
}
