namespace NetOpenX.Rest.Model.Enums
{
    /// <summary>
    /// Kind of an invoice (TIPI of the header).
    /// </summary>
    public enum JTFaturaTipi
    {
        PerakendeSatisFisi = 4
    }

    /// <summary>
    /// Market-hall invoice type of a header; ehfNone for an ordinary invoice.
    /// </summary>
    public enum JTHalFatTipi
    {
        ehfNone = 0
    }

    /// <summary>
    /// How a line's discounts are taken; the value is the engine's number.
    /// </summary>
    public enum JTFatKalemIskTipi
    {
    }
}
