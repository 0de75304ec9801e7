namespace NetOpenX.Rest.Model.Enums
{
    /// <summary>
    /// The field a balancing row updates; the numbers are those of the engine's
    /// TDengelemeGuncellenecekSaha.
    /// </summary>
    public enum JTDengelemeGuncellenecekSaha
    {
    }
}
