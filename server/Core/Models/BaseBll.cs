/*
 * Business classes take their request from one TaskParams. The constructor reads the id, the body,
 * the query and the transaction flag once, while Auth reads the session from it on every access.
 * GetConnection, CheckUserAuths and DisposeComObject all rely on that session.
 */
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.DB;
using NetOpenX.Rest.Core.Exceptions;
using NetOpenX.Rest.Core.Models.OAuth;
using NetOpenX50;

namespace NetOpenX.Rest.Core.Models
{
    /// <summary>
    /// Base of the business classes: what the request carries, read from its TaskParams.
    /// </summary>
    public class BaseBll<T>
    {
        public BaseBll(TaskParams prms)
        {
            Params = prms;
            Id = prms.Get("id");
            object data = prms.Get("data");
            // A body of another type, or none, leaves Data as default(T) instead of failing the
            // cast.
            Data = data is T ? (T)data : default(T);
            // Query and UseTrans are never left unset: a missing entry gives a new QueryManager or
            // false.
            Query = prms.Get("query") ?? new QueryManager();
            UseTrans = prms.Get("useTrans") ?? false;
        }

        public TaskParams Params { get; private set; }

        public string Id { get; set; }

        public T Data { get; private set; }

        public OAuthItem Auth
        {
            get { return Params.Get("auth"); }
        }

        public QueryManager Query { get; private set; }

        public bool UseTrans { get; private set; }

        public Conn GetConnection()
        {
            // Each call creates a new Conn, which the caller owns and must dispose, as DovizBll
            // does in its finally block.
            return new Conn(Auth.ProviderName, Auth.ConnectionString);
        }

        /// <summary>
        /// Throws when the engine refuses the session's user the right on the module's program.
        /// </summary>
        public void CheckUserAuths(int modul, int program, TNXHakTipi hakTipi)
        {
            if (!Auth.NKernel.KullaniciHakKontrol(Auth.NSirket, modul, program, hakTipi))
                throw new DorlevelException(string.Format("Kullanıcının bu işlem için yetkisi yok. Modül: {0}, program: {1}, hak: {2}", modul, program, hakTipi));
        }

        public void DisposeComObject(object comObject)
        {
            if (comObject != null)
                Marshal.ReleaseComObject(comObject);
        }
    }
}
