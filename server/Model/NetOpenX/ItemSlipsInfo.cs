using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Extra information of an e-waybill (a row of TBLEIRSEK).
    /// </summary>
    public class EWaybillInfo : IModel
    {
        public string GIB_FATIRS_NO { get; set; }
        public string PLAKA { get; set; }
        public string SOFOR_ADI { get; set; }
        public DateTime? SEVK_TARIHI { get; set; }
    }

    /// <summary>
    /// Costs of a market-hall invoice.
    /// </summary>
    public class FruitVegMarketBillInfo : IModel
    {
        public double? Komisyon { get; set; }
        public double? Rusum { get; set; }
        public double? Hamaliye { get; set; }
    }

    /// <summary>
    /// A quick receipt taken with an invoice.
    /// </summary>
    public class MixedReceipts : IModel
    {
        public string KasaKodu { get; set; }
        public double? Tutar { get; set; }
        public string Aciklama { get; set; }
    }

    /// <summary>
    /// An assortment of a line: the assortment, its value code, the set quantity and the price.
    /// </summary>
    public class ItemSlipLineAssortment
    {
        public string AsortiKod { get; set; }
        public string AozDegerKod { get; set; }
        public double SetMiktar { get; set; }
        public double Fiyat { get; set; }
    }
}
