namespace QuaveNix.Printing.QuaveNixDataSetTableAdapters {
    
    public partial class W2TableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(string Id, System.Nullable<System.DateTime> EntryDate, string Account, string TinType, string Tin, string Payee, string Payee2, string Addr, string Addr2, string City, string State, string Zip, string Email, string EmailSent, string EmailConfirmed, string NameControl, string Special, string TinNot, string Corrected, string BatchPrint, string Keywords, string Other, string Stat, string Deceased, string LegRep, string EMP942, string PPlan, string DefComp, string SickPay, System.Nullable<decimal> AllocTip, System.Nullable<decimal> FedTax, System.Nullable<decimal> Wages, System.Nullable<decimal> SSTax, System.Nullable<decimal> SSWage, System.Nullable<decimal> SSTip, System.Nullable<decimal> MediWage, System.Nullable<decimal> MediTax, System.Nullable<decimal> NQP457, System.Nullable<decimal> NQPNon457, System.Nullable<decimal> DCB, System.Nullable<decimal> Fringe, string BoxCode1, System.Nullable<decimal> BoxAmt1, string BoxCode2, System.Nullable<decimal> BoxAmt2, string BoxCode3, System.Nullable<decimal> BoxAmt3, string BoxCode4, System.Nullable<decimal> BoxAmt4, string OtherCode1, System.Nullable<decimal> OtherAmt1, string OtherCode2, System.Nullable<decimal> OtherAmt2, string OtherCode3, System.Nullable<decimal> OtherAmt3, string OtherCode4, System.Nullable<decimal> OtherAmt4, string St1, System.Nullable<decimal> StWage1, System.Nullable<decimal> StTax1, string St2, System.Nullable<decimal> StWage2, System.Nullable<decimal> StTax2, string Loc1, System.Nullable<decimal> LocWage1, System.Nullable<decimal> LocTax1, string Loc2, System.Nullable<decimal> LocWage2, System.Nullable<decimal> LocTax2) {
            if ((Id == null)) {
                this.Adapter.InsertCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = ((string)(Id));
            }
            if ((EntryDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[1].Value = ((System.DateTime)(EntryDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            if ((Account == null)) {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((string)(Account));
            }
            if ((TinType == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(TinType));
            }
            if ((Tin == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(Tin));
            }
            if ((Payee == null)) {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(Payee));
            }
            if ((Payee2 == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(Payee2));
            }
            if ((Addr == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(Addr));
            }
            if ((Addr2 == null)) {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((string)(Addr2));
            }
            if ((City == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(City));
            }
            if ((State == null)) {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((string)(State));
            }
            if ((Zip == null)) {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((string)(Zip));
            }
            if ((Email == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(Email));
            }
            if ((EmailSent == null)) {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((string)(EmailSent));
            }
            if ((EmailConfirmed == null)) {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((string)(EmailConfirmed));
            }
            if ((NameControl == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((string)(NameControl));
            }
            if ((Special == null)) {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((string)(Special));
            }
            if ((TinNot == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(TinNot));
            }
            if ((Corrected == null)) {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(Corrected));
            }
            if ((BatchPrint == null)) {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((string)(BatchPrint));
            }
            if ((Keywords == null)) {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = ((string)(Keywords));
            }
            if ((Other == null)) {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = ((string)(Other));
            }
            if ((Stat == null)) {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = ((string)(Stat));
            }
            if ((Deceased == null)) {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((string)(Deceased));
            }
            if ((LegRep == null)) {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((string)(LegRep));
            }
            if ((EMP942 == null)) {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = ((string)(EMP942));
            }
            if ((PPlan == null)) {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((string)(PPlan));
            }
            if ((DefComp == null)) {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = ((string)(DefComp));
            }
            if ((SickPay == null)) {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = ((string)(SickPay));
            }
            if ((AllocTip.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((decimal)(AllocTip.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((FedTax.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((decimal)(FedTax.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((Wages.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((decimal)(Wages.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            if ((SSTax.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[32].Value = ((decimal)(SSTax.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((SSWage.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[33].Value = ((decimal)(SSWage.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            if ((SSTip.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[34].Value = ((decimal)(SSTip.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            if ((MediWage.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[35].Value = ((decimal)(MediWage.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            if ((MediTax.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[36].Value = ((decimal)(MediTax.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            if ((NQP457.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[37].Value = ((decimal)(NQP457.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            if ((NQPNon457.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[38].Value = ((decimal)(NQPNon457.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            if ((DCB.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[39].Value = ((decimal)(DCB.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            if ((Fringe.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[40].Value = ((decimal)(Fringe.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            if ((BoxCode1 == null)) {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = ((string)(BoxCode1));
            }
            if ((BoxAmt1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[42].Value = ((decimal)(BoxAmt1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            if ((BoxCode2 == null)) {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = ((string)(BoxCode2));
            }
            if ((BoxAmt2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[44].Value = ((decimal)(BoxAmt2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            if ((BoxCode3 == null)) {
                this.Adapter.InsertCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = ((string)(BoxCode3));
            }
            if ((BoxAmt3.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[46].Value = ((decimal)(BoxAmt3.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            if ((BoxCode4 == null)) {
                this.Adapter.InsertCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = ((string)(BoxCode4));
            }
            if ((BoxAmt4.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[48].Value = ((decimal)(BoxAmt4.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            if ((OtherCode1 == null)) {
                this.Adapter.InsertCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = ((string)(OtherCode1));
            }
            if ((OtherAmt1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[50].Value = ((decimal)(OtherAmt1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = global::System.DBNull.Value;
            }
            if ((OtherCode2 == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((string)(OtherCode2));
            }
            if ((OtherAmt2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[52].Value = ((decimal)(OtherAmt2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = global::System.DBNull.Value;
            }
            if ((OtherCode3 == null)) {
                this.Adapter.InsertCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = ((string)(OtherCode3));
            }
            if ((OtherAmt3.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[54].Value = ((decimal)(OtherAmt3.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[54].Value = global::System.DBNull.Value;
            }
            if ((OtherCode4 == null)) {
                this.Adapter.InsertCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = ((string)(OtherCode4));
            }
            if ((OtherAmt4.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[56].Value = ((decimal)(OtherAmt4.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[56].Value = global::System.DBNull.Value;
            }
            if ((St1 == null)) {
                this.Adapter.InsertCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = ((string)(St1));
            }
            if ((StWage1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[58].Value = ((decimal)(StWage1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            if ((StTax1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[59].Value = ((decimal)(StTax1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            if ((St2 == null)) {
                this.Adapter.InsertCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((string)(St2));
            }
            if ((StWage2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[61].Value = ((decimal)(StWage2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = global::System.DBNull.Value;
            }
            if ((StTax2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[62].Value = ((decimal)(StTax2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            if ((Loc1 == null)) {
                this.Adapter.InsertCommand.Parameters[63].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[63].Value = ((string)(Loc1));
            }
            if ((LocWage1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[64].Value = ((decimal)(LocWage1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            if ((LocTax1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[65].Value = ((decimal)(LocTax1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[65].Value = global::System.DBNull.Value;
            }
            if ((Loc2 == null)) {
                this.Adapter.InsertCommand.Parameters[66].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[66].Value = ((string)(Loc2));
            }
            if ((LocWage2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[67].Value = ((decimal)(LocWage2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[67].Value = global::System.DBNull.Value;
            }
            if ((LocTax2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[68].Value = ((decimal)(LocTax2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[68].Value = global::System.DBNull.Value;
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
