/*
 * Holds one document as the model passed for it: a header object, two line lists of the same
 * ItemSlipLines type, a receipt list, extra waybill and market-bill parts, and a long set of
 * processing options. Almost every option is nullable, so a caller can leave it unset (null)
 * instead of choosing false or zero. Use64BitService is the one plain bool among them and defaults
 * to false.
 */
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Invoice, waybill or order: header, lines, receipts and the engine's processing options.
    /// </summary>
    public class ItemSlips : IModel
    {
        /// <summary>
        /// A nullable enum, null when no document type is given.
        /// </summary>
        public JTFaturaTip? FaturaTip { get; set; }
        public ItemSlipsHeader FatUst { get; set; }
        public EWaybillInfo EIrsEkBilgi { get; set; }
        public FruitVegMarketBillInfo HalFaturaMasraflari { get; set; }
        public List<ItemSlipLines> Kalems { get; set; }
        /// <summary>
        /// Uses the same line type as Kalems but is kept as a separate list.
        /// </summary>
        public List<ItemSlipLines> YedekKalems { get; set; }
        public List<MixedReceipts> Tahsilats { get; set; }
        /// <summary>
        /// Series of the number given to a document sent without one.
        /// </summary>
        public string Seri { get; set; }
        /// <summary>
        /// KasayaIslenmesin is the only member here that carries the JXNoCom attribute.
        /// </summary>
        [JXNoCom]
        public bool? KasayaIslenmesin { get; set; }
        /// <summary>
        /// Save, read and delete through the 64-bit companion service instead of the engine.
        /// </summary>
        public bool Use64BitService { get; set; }

        public bool? TransactSupport { get; set; }
        public bool? MuhasebelesmisBelge { get; set; }
        /// <summary>
        /// KalemAdedi and TahsilatKalemAdedi are counts held apart from the Kalems and Tahsilats
        /// lists, and nothing here keeps them equal to those lists' sizes.
        /// </summary>
        public int? KalemAdedi { get; set; }
        public bool? SonNumaraYazilsin { get; set; }
        public bool? OtoIskontoGetir { get; set; }
        public bool? KosulluHesapla { get; set; }
        public int? InternalObjectAddress { get; set; }
        public bool? SeriliHesapla { get; set; }
        public bool? FiyatSistemineGoreHesapla { get; set; }
        public bool? StokKartinaGoreHesapla { get; set; }
        public bool? OtoVadeGunGetir { get; set; }
        public bool? OtomatikIslemTipiGetir { get; set; }
        public bool? OtomatikOdemeKoduGetir { get; set; }
        public bool? MaliyetTipineGoreHesapla { get; set; }
        public bool? OtomatikCevrimYapilsin { get; set; }
        public bool? KayitliNumaraOtomatikGuncellensin { get; set; }
        /// <summary>
        /// Siralama is the only string among the options.
        /// </summary>
        public string Siralama { get; set; }
        public bool? EPostaGonderilsin { get; set; }
        public bool? OtoNakliyeKatSayisiGetir { get; set; }
        public bool? OtoBolgeFarkIskGetir { get; set; }
        public bool? RiskKontrol { get; set; }
        public int? TahsilatKalemAdedi { get; set; }
        public bool? TahsilatKayitKullan { get; set; }
        public bool? AcikBelgeTahsilat { get; set; }
        public bool? BaglantiKontrol { get; set; }
        public bool? FaturaOtvTevkifatHesaplansin { get; set; }
        public bool? YuklemeGunuHesapla { get; set; }
    }
}
