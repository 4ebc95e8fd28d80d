namespace QuaveNix.Printing.QuaveNixDataSetTableAdapters {
    public partial class Form1042STableAdapter : global::System.ComponentModel.Component {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(string Id, global::System.Nullable<global::System.DateTime> EntryDate, string Account, string TinType, string Tin, string Payee, string Payee2, string Addr, string Addr2, string City, string State, string Zip, string Email, string EmailSent, string EmailConfirmed, string NameControl, string Special, string TinNot, string Corrected, string BatchPrint, string Keywords, string Other, string TinTypeQEIN, string TinNotAvail, string IncomeCode, global::System.Nullable<decimal> GrossIncome, string ExceptionCode, global::System.Nullable<double> TaxRate, global::System.Nullable<decimal> Withholding, global::System.Nullable<decimal> NetIncome, global::System.Nullable<decimal> FedTax, global::System.Nullable<decimal> OtherAgents, global::System.Nullable<decimal> TaxAssumedByAgents, global::System.Nullable<decimal> TotalWithholding, string TaxInd, global::System.Nullable<decimal> AmountRepaid, string NotDepositedUnderEscrow, string RecipientCode, string RecipCountryCode, string CountryCode, string RecipGIIN, string RecipForeignTin, string RecipDOB, string WHAgentName, string WHAgentEIN, string PayerNameDiff, string PayerTinDiff, string PayerGiinDiff, string StateName1, global::System.Nullable<decimal> StateIncTax1, string NQITIN, string NQIStatusCode, string NQIGIIN, string NQICountryCode1, string NQIForeignTin, string NQIName1, string NQIName2, string NQIAddress, string NQIAddress2, string NQICity, string NQIState, string NQIZip) {
            if ((Id == null)) {
                this.Adapter.InsertCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = ((object)(Id));
            }
            if ((EntryDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[1].Value = ((object)(EntryDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            if ((Account == null)) {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((object)(Account));
            }
            if ((TinType == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((object)(TinType));
            }
            if ((Tin == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((object)(Tin));
            }
            if ((Payee == null)) {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((object)(Payee));
            }
            if ((Payee2 == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((object)(Payee2));
            }
            if ((Addr == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((object)(Addr));
            }
            if ((Addr2 == null)) {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((object)(Addr2));
            }
            if ((City == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((object)(City));
            }
            if ((State == null)) {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((object)(State));
            }
            if ((Zip == null)) {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((object)(Zip));
            }
            if ((Email == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((object)(Email));
            }
            if ((EmailSent == null)) {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((object)(EmailSent));
            }
            if ((EmailConfirmed == null)) {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((object)(EmailConfirmed));
            }
            if ((NameControl == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((object)(NameControl));
            }
            if ((Special == null)) {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((object)(Special));
            }
            if ((TinNot == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((object)(TinNot));
            }
            if ((Corrected == null)) {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((object)(Corrected));
            }
            if ((BatchPrint == null)) {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((object)(BatchPrint));
            }
            if ((Keywords == null)) {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = ((object)(Keywords));
            }
            if ((Other == null)) {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = ((object)(Other));
            }
            if ((TinTypeQEIN == null)) {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = ((object)(TinTypeQEIN));
            }
            if ((TinNotAvail == null)) {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((object)(TinNotAvail));
            }
            if ((IncomeCode == null)) {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((object)(IncomeCode));
            }
            if ((GrossIncome.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((object)(GrossIncome.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((ExceptionCode == null)) {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((object)(ExceptionCode));
            }
            if ((TaxRate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((object)(TaxRate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((Withholding.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((object)(Withholding.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((NetIncome.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((object)(NetIncome.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((FedTax.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((object)(FedTax.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((OtherAgents.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((object)(OtherAgents.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            if ((TaxAssumedByAgents.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[32].Value = ((object)(TaxAssumedByAgents.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((TotalWithholding.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[33].Value = ((object)(TotalWithholding.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            if ((TaxInd == null)) {
                this.Adapter.InsertCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = ((object)(TaxInd));
            }
            if ((AmountRepaid.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[35].Value = ((object)(AmountRepaid.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            if ((NotDepositedUnderEscrow == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((object)(NotDepositedUnderEscrow));
            }
            if ((RecipientCode == null)) {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = ((object)(RecipientCode));
            }
            if ((RecipCountryCode == null)) {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((object)(RecipCountryCode));
            }
            if ((CountryCode == null)) {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((object)(CountryCode));
            }
            if ((RecipGIIN == null)) {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = ((object)(RecipGIIN));
            }
            if ((RecipForeignTin == null)) {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = ((object)(RecipForeignTin));
            }
            if ((RecipDOB == null)) {
                this.Adapter.InsertCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = ((object)(RecipDOB));
            }
            if ((WHAgentName == null)) {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = ((object)(WHAgentName));
            }
            if ((WHAgentEIN == null)) {
                this.Adapter.InsertCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = ((object)(WHAgentEIN));
            }
            if ((PayerNameDiff == null)) {
                this.Adapter.InsertCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = ((object)(PayerNameDiff));
            }
            if ((PayerTinDiff == null)) {
                this.Adapter.InsertCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = ((object)(PayerTinDiff));
            }
            if ((PayerGiinDiff == null)) {
                this.Adapter.InsertCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = ((object)(PayerGiinDiff));
            }
            if ((StateName1 == null)) {
                this.Adapter.InsertCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = ((object)(StateName1));
            }
            if ((StateIncTax1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[49].Value = ((object)(StateIncTax1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            if ((NQITIN == null)) {
                this.Adapter.InsertCommand.Parameters[50].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = ((object)(NQITIN));
            }
            if ((NQIStatusCode == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((object)(NQIStatusCode));
            }
            if ((NQIGIIN == null)) {
                this.Adapter.InsertCommand.Parameters[52].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((object)(NQIGIIN));
            }
            if ((NQICountryCode1 == null)) {
                this.Adapter.InsertCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = ((object)(NQICountryCode1));
            }
            if ((NQIForeignTin == null)) {
                this.Adapter.InsertCommand.Parameters[54].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[54].Value = ((object)(NQIForeignTin));
            }
            if ((NQIName1 == null)) {
                this.Adapter.InsertCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = ((object)(NQIName1));
            }
            if ((NQIName2 == null)) {
                this.Adapter.InsertCommand.Parameters[56].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[56].Value = ((object)(NQIName2));
            }
            if ((NQIAddress == null)) {
                this.Adapter.InsertCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = ((object)(NQIAddress));
            }
            if ((NQIAddress2 == null)) {
                this.Adapter.InsertCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = ((object)(NQIAddress2));
            }
            if ((NQICity == null)) {
                this.Adapter.InsertCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = ((object)(NQICity));
            }
            if ((NQIState == null)) {
                this.Adapter.InsertCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((object)(NQIState));
            }
            if ((NQIZip == null)) {
                this.Adapter.InsertCommand.Parameters[61].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = ((object)(NQIZip));
            }
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}
#pragma warning restore 1591
