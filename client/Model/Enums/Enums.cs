/*
 * Declares the client model's enum types; each is its own type, so values cannot pass from one to
 * another without a cast.
 */
namespace NetOpenX.Rest.Client.Model.Enums
{
    public enum JTFaturaTipi
    {
    }

    public enum JTTopluSipIrsFatKirilim
    {
    }

    public enum JTTopluSipTevkifatHesap
    {
    }

    public enum JTTopluSipDovizKurGuncelleme
    {
    }

    public enum JTSipTipi
    {
    }

    public enum JTDengelemeGuncellenecekSaha
    {
    }
}
