namespace NetOpenX.Rest.Model.Enums
{
    /// <summary>
    /// Type of a cheque/note batch; the numbers are those of the engine's CekSenTipi.
    /// </summary>
    public enum JTCekSenType
    {
        CekAnaBordrosu = 0,
        SenetAnaBordrosu = 1,
        CekBankaBordrosu = 2,
        SenetBankaBordrosu = 3
    }
}
