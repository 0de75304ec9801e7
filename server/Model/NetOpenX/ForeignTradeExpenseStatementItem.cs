using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Dış ticaret masraf dekontu kalemi
    /// </summary>
    public class ForeignTradeExpenseStatementItem : IModel
    {
        /// <summary>
        /// Masraf kodu
        /// </summary>
        public string MasrafKodu { get; set; }

        /// <summary>
        /// Tutar
        /// </summary>
        public double? Tutar { get; set; }

        /// <summary>
        /// Açıklama
        /// </summary>
        public string Aciklama { get; set; }

        /// <summary>
        /// İhracat/ithalat dosyası referans no
        /// </summary>
        public string EXPORTREFNO { get; set; }

        /// <summary>
        /// Masraf dağıtımı (yalnız alış dekontlarında)
        /// </summary>
        public ForeignTradeStatementDistribution MasrafDagitim { get; set; }
    }
}
