/*
 * Writes Illinois e-file data as CSV, one record per payee, through the base EFile's hooks.
 * CreateEFile sets the state to IL before the base run. OnBeforeFirstPayer opens the shared
 * CsvWriter, OnPayee writes each row, and OnAfterLastPayee disposes it, so the hooks must run in
 * that order.
 */
namespace QuaveNix.EFile
{
	using System;
	using System.IO;
	using System.Windows;
	using QuaveNix.Data;

	public class EFileIRS_IL : EFile
	{

		CsvHelper.CsvWriter csvWriter;

		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			// This must be set before base.CreateEFile, because OnPayee compares W-2G state codes
			// against it.
			StateBeingFiled = "IL";
			var res = base.CreateEFile(eFileRequest);
			res.WebSite = "https://www2.illinois.gov/rev/Pages/default.aspx";
			return res;
		}

		protected override void OnBeforeFirstPayer(StreamWriter writer)
		{
			csvWriter = new CsvHelper.CsvWriter(writer, true);
		}

		protected override void OnPayee(StreamWriter writer, Payee payee)
		{
			base.OnPayee(writer, payee);
			var name = Utilities.ParseName(payee.Name);
			// Commas and quotes are removed before truncating, so the 15/15/20 character limits
			// apply to the cleaned text.
			if (name.FirstName != null) name.FirstName = name.FirstName.Replace(",", "").Replace("\"", "");
			if (name.MiddleName != null) name.MiddleName = name.MiddleName.Replace(",", "").Replace("\"", "");
			if (name.LastName != null) name.LastName = name.LastName.Replace(",", "").Replace("\"", "");
			if (name.FirstName?.Length > 15) { name.FirstName = name.FirstName.Substring(0, 15); }
			if (name.MiddleName?.Length > 15) { name.MiddleName = name.MiddleName.Substring(0, 15); }
			if (name.LastName?.Length > 20) { name.LastName = name.LastName.Substring(0, 20); }
			// Pads the year to four digits, e.g. 7 becomes "0007".
			csvWriter.WriteField(string.Format("{0:0000}", eFileRequest.YearToFile));
			csvWriter.WriteField(Utilities.UnformatTin(payee.Tin));
			csvWriter.WriteField(name.FirstName);
			csvWriter.WriteField(name.MiddleName);
			csvWriter.WriteField(name.LastName);
			// Only W-2G payees get the five amount and flag fields; other rows end after the last
			// name.
			if (payee is PayeeW2G)
			{
				var payeeW2G = payee as PayeeW2G;
				decimal? stWinnings = 0;
				decimal? stTax = 0;
				// The match ignores case, so St1 "il" still matches "IL"; any other state leaves
				// the state amounts at 0.00.
				if (string.Equals(payeeW2G.St1, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))
				{
					stWinnings = payeeW2G.StWinnings1;
					stTax = payeeW2G.StTax1;
				}
				csvWriter.WriteField(string.Format("{0:0.00}", payeeW2G.GProceeds ?? 0));
				csvWriter.WriteField(string.Format("{0:0.00}", payeeW2G.FedTax ?? 0));
				csvWriter.WriteField(string.Format("{0:0.00}", stWinnings ?? 0));
				csvWriter.WriteField(string.Format("{0:0.00}", stTax ?? 0));
				// Any value other than exactly "Y" is written as "N".
				csvWriter.WriteField(string.Format("{0}", payeeW2G.Corrected == "Y" ? "Y" : "N"));
			}
			csvWriter.NextRecord();
		}

		protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
		{
			base.OnAfterLastPayee(writer, payer);
			csvWriter.Dispose();
			// Nulling the field means a later OnPayee fails until OnBeforeFirstPayer creates a new
			// writer.
			csvWriter = null;
		}

	}

}
