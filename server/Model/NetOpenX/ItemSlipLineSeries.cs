/*
 * Holds one serial record of a line. ItemSlipsKalemsToJSon sends it as a KalemSeriJson, mapping
 * the serial and note fields by position, a missing quantity as 0 and the expiry as a whole OLE
 * day number.
 */
using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Seri bilgisi (fatura kalemi, serbest üretim sonu kaydı)
    /// </summary>
    public class ItemSlipLineSeries : IModel
    {
        public string Seri1 { get; set; }
        public string Seri2 { get; set; }
        public string Seri3 { get; set; }
        public string Seri4 { get; set; }
        public string Aciklama1 { get; set; }
        public string Aciklama2 { get; set; }
        public string ACIKLAMA3 { get; set; }
        public string Aciklama4 { get; set; }
        public double? Miktar { get; set; }
        public double? Miktar2 { get; set; }
        public DateTime? SonKulTar { get; set; }
        /// <summary>
        /// 1: giriş, 2: çıkış
        /// </summary>
        public int? HareketTip { get; set; }
    }
}
