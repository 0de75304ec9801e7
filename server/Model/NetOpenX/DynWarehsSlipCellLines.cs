using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Dinamik depo fişi kaleminin hücre hareketi
    /// </summary>
    public class DynWarehsSlipCellLines : IModel
    {
        public string StokKodu { get; set; }

        public string HucreKodu { get; set; }

        /// <summary>
        /// Hücredeki net miktar
        /// </summary>
        public double? NetMiktar { get; set; }

        /// <summary>
        /// Hücreden alınan miktar
        /// </summary>
        public double? Miktar { get; set; }

        public List<ItemSlipLineSeries> SeriList { get; set; }
    }
}
