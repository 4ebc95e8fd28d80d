using System.Xml.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2024 : EFileIrisA2A_2025
    {
        /// <summary>
        /// A state and its tax withheld (1099-B).
        /// </summary>
        protected XElement SetStateElements(string state, decimal? stateTax, XElement formDetailElement)
        {
            return CreateStateLocalTaxInfoElement(formDetailElement, state, stateTax, null, null, null, null, stateLocalTaxInfoCnt);
        }

        /// <summary>
        /// A state and its tax withheld (1099-DIV, G, INT, K).
        /// </summary>
        protected XElement CreateStateTaxInfoElement(XElement formDetailElement, string state, decimal? stateTax)
        {
            return CreateStateLocalTaxInfoElement(formDetailElement, state, stateTax, null, null, null, null, stateLocalTaxInfoCnt);
        }

        /// <summary>
        /// A state and a locality with their tax and distribution (1099-R).
        /// </summary>
        protected XElement CreateStateLocalTaxElement(XElement formDetailElement, string state, decimal? stateTax, decimal? stateDist, string local, decimal? localTax, decimal? localDist)
        {
            return CreateStateLocalTaxInfoElement(formDetailElement, state, stateTax, stateDist, local, localTax, localDist, stateLocalTaxInfoCnt);
        }

        /// <summary>
        /// A state and a locality with their tax and winnings, in the form detail being built
        /// (W-2G).
        /// </summary>
        protected XElement CreateFormStateDetailElement(string state, decimal? stateTax, decimal? stateWinnings, string local, decimal? localTax, decimal? localWinnings)
        {
            return createStateItems(state, stateTax, stateWinnings, local, localTax, localWinnings);
        }
    }
}
