using System;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// The key of a foreign-trade expense statement, and whether its lines' distribution documents are
    /// read with it.
    /// </summary>
    public class ForeignTradeExpenseStatementParam
    {
        public JTDisTicTip DisTicTip { get; set; }

        public int DekontNo { get; set; }

        public bool MasrafDagitimDetayDahil { get; set; }

        /// <summary>
        /// Reads the parts of an Id "type;number;includeDistribution"; without the third part the
        /// distribution documents are left out.
        /// </summary>
        public void SetParam(string[] parts)
        {
            DisTicTip = (JTDisTicTip)Enum.Parse(typeof(JTDisTicTip), parts[0], true);
            DekontNo = int.Parse(parts[1]);
            MasrafDagitimDetayDahil = parts.Length > 2 && bool.Parse(parts[2]);
        }
    }
}
