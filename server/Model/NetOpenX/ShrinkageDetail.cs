using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Fire detayı (serbest üretim sonu kaydı ve kalemleri)
    /// </summary>
    public class ShrinkageDetail : IModel
    {
        public string FireKodu { get; set; }
        public double? Miktar { get; set; }
    }
}
