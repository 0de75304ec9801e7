/*
 * Holds one selectable row that pairs a stock code and YapKod with a MamulKodu and MamulYapKod,
 * plus a nullable Id and a Secim flag.
 */
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Reçeteden iş emri seçim satırı
    /// </summary>
    public class ProductionOrderItemFromBOM : IModel
    {
        public int? Id { get; set; }
        public string StokKodu { get; set; }
        public string YapKod { get; set; }
        public string MamulKodu { get; set; }
        public string MamulYapKod { get; set; }
        public bool? Secim { get; set; }
    }
}
