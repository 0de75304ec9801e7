using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Sipariş dengeleme listesinin süzgeci: stok kodu ve teslim tarihi aralığı
    /// </summary>
    public class OrderBalancingPrm : IModel
    {
        public string StokKodu { get; set; }
        public DateTime? BasTarih { get; set; }
        public DateTime? BitTarih { get; set; }
    }
}
