using System;

namespace QuaveNix.Data
{
    /// <summary>
    /// Payee members for FIRE filing: payment amounts and Get1096Values, plus typed copies and
    /// second corrections in the generic form.
    /// </summary>
    public interface IFIRESystemPayee
    {
        decimal?[] GetPaymentAmounts();
        Tuple<decimal?, decimal?, bool> Get1096Values();
    }

    public interface IFIRESystemPayee<T> : IFIRESystemPayee where T : Payee
    {
        T CreateSecondCorrection();
        T Copy();
    }
}
