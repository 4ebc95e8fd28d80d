/*
 * Builds the GA 1220 file and, in the same folder, a G1003.csv summary. CreateEFile fixes the CSV
 * path and deletes any old copy before the inherited run. Each OnAfterPayer call during that run
 * appends one row. CreateEFileAttachments then loads the finished CSV as an extra attachment. The
 * g1003Filename field ties these steps together, so CreateEFile must run first.
 */
using System;
using System.IO;
using System.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public class EFile1220_GA : EFile1220
    {
        protected string g1003Filename;

        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "GA";
            IncludeKRecords = true;
            g1003Filename = Path.Combine(Path.GetDirectoryName(eFileRequest.Filename), "G1003.csv");

            // Rows are only ever appended, so a leftover CSV from an earlier run in this folder
            // would otherwise keep its rows in the new file.
            if (File.Exists(g1003Filename))
            {
                File.Delete(g1003Filename);
            }

            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://dor.georgia.gov/instructional-documents";
            return eFileResponse;
        }

        protected override void OnAfterPayer(System.IO.StreamWriter writer, Payer payer)
        {
            base.OnAfterPayer(writer, payer);
            // Null when the payer has no GA filing. A null concatenates as an empty CSV field.
            string statenumber = payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", "");

            EFile1220.StateTotal stateTotal = null;
            // With no GA total, both amount fields format as empty text.
            if (stateTotals.ContainsKey(StateBeingFiled))
                stateTotal = stateTotals[StateBeingFiled];

            using (StreamWriter sw = new StreamWriter(g1003Filename, true))
            {
                // For YearToFile 2024 a row reads 2024-12-31,0,0,0,<unformatted Ein>,<state
                // number>,2025-02-28,2024,0,<numberOfPayees>,<income>,<tax>, with amounts at two
                // decimals.
                sw.WriteLine(
                    string.Format("{0:0000}-12-31,", eFileRequest.YearToFile) +
                    "0,0,0,"
                    + Utilities.UnformatTin(payer.Ein) + ","
                    + statenumber?.Replace("-", "") + ","
                    + string.Format("{0:0000}-02-28,", eFileRequest.YearToFile + 1)
                    + string.Format("{0:0000},", eFileRequest.YearToFile)
                    + "0,"
                    + string.Format("{0},", numberOfPayees)
                    + string.Format("{0:0.00},", stateTotal?.StateIncome)
                    + string.Format("{0:0.00}", stateTotal?.StateIncomeTax)
                );
            }
        }

        protected override void CreateEFileAttachments(QuaveNix.Data.EFile eFile)
        {
            base.CreateEFileAttachments(eFile);
            EFileAttachment eFileAttachment = new EFileAttachment();
            eFileAttachment.Kind = "G-1003 EFile";
            eFileAttachment.OriginalFilename = Path.GetFileName(g1003Filename);
            eFileAttachment.Load(g1003Filename);
            eFile.Attachments.Add(eFileAttachment);
        }
    }
}
