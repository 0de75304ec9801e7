using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Çek/senet evrakı (TBLMCEK, TBLMSEN, TBLBCEK, TBLBSEN)
    /// </summary>
    public class CheckAndPNotes : IModel
    {
        /// <summary>
        /// Evrak no
        /// </summary>
        public string SC_NO { get; set; }

        /// <summary>
        /// Ana portföy bordro no
        /// </summary>
        public string SC_ALB_NO { get; set; }

        /// <summary>
        /// Banka bordro no
        /// </summary>
        public string SC_VERB_NO { get; set; }

        /// <summary>
        /// Vade
        /// </summary>
        public DateTime? SC_VADE { get; set; }

        /// <summary>
        /// Tutar
        /// </summary>
        public double? SC_TUTAR { get; set; }
    }
}
