/*
 * Plain request bodies for e-document operations: showing, sending, querying, cancelling an
 * e-archive invoice, answering lines, and accepting or rejecting a document. Most carry a
 * TEBelgeTip plus a box, document or response type from the NetOpenX50 engine. None of them checks
 * its values, and unset properties keep the language defaults.
 */
using System;
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;
using NetOpenX50;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// E-belge görüntüleme
    /// </summary>
    public class EDocumentShowParam
    {
        public TEBelgeTip EDocumentType { get; set; }
        public string GIBDocumentNumber { get; set; }
        public string HtmlPath { get; set; }
        public TEBelgeKutuTip DocumentBoxType { get; set; }
        public string EnvelopeId { get; set; }
    }

    /// <summary>
    /// E-belge gönderme
    /// </summary>
    public class EDocumentSendParam
    {
        public TEBelgeTip EDocumentType { get; set; }
        /// <summary>
        /// IsExport is false when not set.
        /// </summary>
        public bool IsExport { get; set; }
        public string DocumentNumber { get; set; }
        public string CustomerCode { get; set; }
        public TEBelgeBelgeTip DocumentType { get; set; }
    }

    /// <summary>
    /// E-belge sorgulama
    /// </summary>
    public class EDocumentCheckParam
    {
        public TEBelgeTip EDocumentType { get; set; }
        /// <summary>
        /// DateTime is not nullable, so an unset start or end is DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public TEBelgeKutuTip DocumentBoxType { get; set; }
        public bool AllBranches { get; set; }
    }

    /// <summary>
    /// E-arşiv iptal faturası
    /// </summary>
    public class EArchiveCancelInvoiceParam
    {
        public string DocumentNumber { get; set; }
    }

    /// <summary>
    /// E-belge kalem yanıtları
    /// </summary>
    public class EDocumentItemResponseParam
    {
        public TEBelgeTip EDocumentType { get; set; }
        public string GIBDocumentNumber { get; set; }
        /// <summary>
        /// The list may be null, and each line's Sira and YanitTip are nullable, so an unset one
        /// can be told apart from 0 or the first member.
        /// </summary>
        public List<EDocumentItemResponseLine> ItemResponses { get; set; }
    }

    /// <summary>
    /// Bir kaleme verilen yanıt
    /// </summary>
    public class EDocumentItemResponseLine : IModel
    {
        public int? Sira { get; set; }
        public TEBelgeYanitTip? YanitTip { get; set; }
        public string Aciklama { get; set; }
    }

    /// <summary>
    /// E-belge kabul / ret
    /// </summary>
    public class EDocumentResponseParam
    {
        public TEBelgeTip EDocumentType { get; set; }
        public string GIBDocumentNumber { get; set; }
        public TEBelgeYanitTip ResponseType { get; set; }
    }
}
