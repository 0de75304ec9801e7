using System;
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Malzeme ihtiyaç planlaması (MGP) çalıştırma bilgileri
    /// </summary>
    public class JMrp : IModel
    {
        public DateTime? BasTarih { get; set; }
        public DateTime? BitTarih { get; set; }
        /// <summary>
        /// Planlamaya katılacak şirketler
        /// </summary>
        public List<string> SirketListesi { get; set; }
    }
}
