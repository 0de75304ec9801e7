namespace NetOpenX.Rest.Model.Enums
{
    /// <summary>
    /// Foreign-trade type (DIS_TIC_TIPI); the numbers are those of the engine's DisTicTipi.
    /// </summary>
    public enum JTDisTicTip
    {
        Ihracat = 0,
        Alis = 1
    }
}
