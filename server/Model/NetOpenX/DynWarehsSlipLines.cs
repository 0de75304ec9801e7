/*
 * A slip line holding an item code, a nullable quantity and its list of DynWarehsSlipCellLines,
 * which may be null.
 */
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Dinamik depo fişi kalemi
    /// </summary>
    public class DynWarehsSlipLines : IModel
    {
        public string StokKodu { get; set; }

        public double? Miktar { get; set; }

        public List<DynWarehsSlipCellLines> HucreHareketKalems { get; set; }
    }
}
