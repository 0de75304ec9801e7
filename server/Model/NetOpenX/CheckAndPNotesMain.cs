using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Çek/senet bordrosu
    /// </summary>
    public class CheckAndPNotesMain : IModel
    {
        /// <summary>
        /// Bordro tipi
        /// </summary>
        public JTCekSenType? Tip { get; set; }

        /// <summary>
        /// Bordro no (ana portföyde SC_ALB_NO, bankada SC_VERB_NO)
        /// </summary>
        public string BordroNo { get; set; }

        /// <summary>
        /// Kayıtta bordro numarası otomatik verilsin mi (verilmezse evet)
        /// </summary>
        public bool? OtoNumaraGetir { get; set; }

        /// <summary>
        /// Evrak kaydetme tipi (motorun CekSenEvrakKaydetmeTip numarası)
        /// </summary>
        public int CekSenEvrakKaydetmeTip { get; set; }

        /// <summary>
        /// Evraklar
        /// </summary>
        public List<CheckAndPNotes> Evraklar { get; set; }
    }
}
