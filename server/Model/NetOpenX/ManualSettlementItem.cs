using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Özel hesap kapatmada kapatılmış eşleşme: borç hareketi (A_SIRA) ile alacak hareketi (B_SIRA)
    /// </summary>
    public class ManualSettlementItem : IModel
    {
        public int? A_SIRA { get; set; }
        public int? B_SIRA { get; set; }
        public double? Tutar { get; set; }
        public bool? Secim { get; set; }
    }
}
