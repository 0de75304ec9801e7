using System;
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Dış ticaret masraf dekontu
    /// </summary>
    [JXCLassAttribute("TBLDISTICMASDEK", "DIS_TIC_TIPI,DekontNo")]
    public class ForeignTradeExpenseStatement : IModel
    {
        /// <summary>
        /// Dekont no (verilmezse yeni numara alınır)
        /// </summary>
        public int? DekontNo { get; set; }

        /// <summary>
        /// Dış ticaret tipi
        /// </summary>
        public JTDisTicTip DisTicTip { get; set; }

        /// <summary>
        /// Tarih
        /// </summary>
        public DateTime? Tarih { get; set; }

        /// <summary>
        /// Açıklama
        /// </summary>
        public string Aciklama { get; set; }

        /// <summary>
        /// Masraf kalemleri
        /// </summary>
        public List<ForeignTradeExpenseStatementItem> MasrafKalems { get; set; }
    }
}
