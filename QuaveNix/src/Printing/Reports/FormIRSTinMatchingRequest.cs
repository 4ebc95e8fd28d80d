using System.Collections.Generic;
using QuaveNix.EFile.IRS.Services;

namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The results of a bulk TIN matching file, one row per TIN sent.
    /// </summary>
    public class FormIRSTinMatchingRequest
    {
        public string Filename { get; set; }
        public List<TinService.BulkTinMatchResult.Item> Items { get; set; } = new List<TinService.BulkTinMatchResult.Item>();
    }
}
