using System;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// The key of a cheque/note batch: its type and batch number.
    /// </summary>
    public class CheckAndPNotesMainParam
    {
        public JTCekSenType? Tip { get; set; }

        public string BordroNo { get; set; }

        /// <summary>
        /// Reads the parts of an Id "type;batchNo"; the type is given by name or number.
        /// </summary>
        public void SetParam(string[] parts)
        {
            Tip = (JTCekSenType)Enum.Parse(typeof(JTCekSenType), parts[0], true);
            BordroNo = parts[1];
        }
    }
}
