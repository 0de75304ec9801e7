using NetOpenX.Rest.Core;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;
using System;
using Newtonsoft.Json;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Banka - Gönderilen Havale İslemleri
    /// </summary>
    [JXCLassAttribute("TBLBNKLOGTRA", "ReferansNo")]
    public class BankRemittanceTransfer: IModel
    {

        /// <summary>
        /// Identitiy
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Referans No 
        /// </summary>
        public string recordIdentityNo { get; set; }


        /// <summary>
        /// Şube No
        /// </summary>
        public int? ışleyenSubeKodu { get; set; }


        /// <summary>
        /// Hesap Türü
        /// </summary>
        public string hesapTurNo { get; set; }


        /// <summary>
        /// Unlike the neighbouring properties, this one has no summary. It is nullable, so a
        /// missing branch stays null and is not read as branch zero. Keep it apart from
        /// ışleyenSubeKodu, which is a separate nullable branch field.
        /// </summary>
        public int? subeKodu { get; set; }

        /// <summary>
        /// This is a plain string with no summary. The class attribute names only the table and
        /// ReferansNo, so nothing in this file ties this property to a column. Any mapping has to
        /// be checked where the attribute is read.
        /// </summary>
        public string antetacCariKod { get; set; }

        
        /// <summary>
        /// Hesap Türü
        /// </summary>
        public int? hesapTurKodu { get; set; }


        /// <summary>
        /// Hesap Numarasi
        /// </summary>
        public string hesapNo { get; set; }


        /// <summary>
        /// Banka Şubesi
        /// </summary>
        public string bankaSubesi { get; set; }

        

        /// <summary>
        /// Banka İşlem Bilgisi
        /// </summary>
        public string bankFunctionInfo { get; set; }


        /// <summary>
        /// Tarih
        /// </summary>
        public DateTime? opsTarihi { get; set; }


        /// <summary>
        /// Tutar
        /// </summary>
        public double? tutar { get; set; }


        /// <summary>
        /// Valor Tarihi
        /// </summary>
        public DateTime? valorTarihi { get; set; }


        /// <summary>
        /// Açıklama
        /// </summary>
        public string aciklama { get; set; }

        
        /// <summary>
        /// İşlem Grubu
        /// </summary>
        public int? islemGrubu { get; set; }


        /// <summary>
        /// Belge No
        /// </summary>
        public string belgeNo { get; set; }


        /// <summary>
        /// İşlem No
        /// </summary>
        public int? ıslemNo { get; set; }


        /// <summary>
        /// İşlem Saati
        /// </summary>
        public string ıslemSaati { get; set; }

        /// <summary>
        /// Record Creator Region
        /// </summary>
        public virtual int recordCreatorRegion { get; set; }

        /// <summary>
        /// Record Creator
        /// </summary>
        public virtual int recordCreator { get; set; }

        /// <summary>
        /// Record Creation Date
        /// </summary>
        public virtual DateTime? recordCreationDate { get; set; }

        /// <summary>
        /// Record Last Updated Region
        /// </summary>
        public virtual int? recordLastUpdatedRegion { get; set; }

        /// <summary>
        /// Record Last Updated 
        /// </summary>
        public virtual int? recordLastUpdated { get; set; }

        /// <summary>
        /// Record Last Updated Date 
        /// </summary>
        public virtual DateTime? recordLastUpdatedDate { get; set; }


    }
}
