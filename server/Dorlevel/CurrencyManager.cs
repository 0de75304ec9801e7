/*
 * Caches currency names, keyed by their Sira number, in one process-wide instance. Init loads the
 * cache from DovizBll only while it is empty. It copies the caller's query and caps the read at
 * 100 rows. GetName then answers from memory.
 */
using System.Collections.Concurrent;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Utils;

namespace NetOpenX.Rest.Dorlevel
{
    public class CurrencyManager
    {                           
        private readonly ConcurrentDictionary<int, string> currencyList;
        private static readonly object lockMe = new object();

        private static CurrencyManager self;
        /// <summary>
        /// The double-checked lock means concurrent first calls create only one shared instance.
        /// </summary>
        public static CurrencyManager Self
        {
            get
            {
                if (self == null)
                {
                    lock (lockMe)
                    {
                        if (self == null)
                            self = new CurrencyManager();
                    }
                }
                return self;
            }
        }

        public CurrencyManager()
        {
            currencyList = new ConcurrentDictionary<int, string>();
        }

        public string GetName(int? currencyId)
        {
            string currencyName = "";
            // A null id or one not in the cache gives an empty string.
            if (currencyId.isAssigned() && currencyList.ContainsKey(currencyId.GetValueOrDefault()))
                currencyList.TryGetValue(currencyId.GetValueOrDefault(), out currencyName);

            return currencyName;
        }

        public void Init(TaskParams task)
        {
            // Because AddOrUpdate is used, a second load that passes this check overwrites entries
            // rather than throwing.
            if (currencyList.isAssigned() && currencyList.Count == 0)
            {
                TaskParams taskParams = task.Clone();
                dynamic query = task.Get("query");
                QueryManager queryManager = null;

                if (query != null)
                {
                    // The copy keeps the 100-row limit from changing the caller's query.
                    queryManager = ((QueryManager)query).Copy();
                    queryManager.qpm.Limit = 100;
                }

                taskParams.Add("query", queryManager ?? new QueryManager{qpm = new RequestParamManager{Limit = 100}});

                TSelectData<ForExs> result = new DovizBll(taskParams).GetInternal();

                if (result.isAssigned() && result.Data.isAssigned())
                {
                    result.Data.ForEach(x =>
                    {
                        if (x.Sira.isAssigned())
                            currencyList.AddOrUpdate(x.Sira.GetValueOrDefault(), x.ISIM,
                            (key, value) => x.ISIM);
                    });
                    // Added only after a successful load, and it overrides any row whose Sira is
                    // 0.
                    currencyList.AddOrUpdate(0, "TL", (key, value) => "TL");
                }
            }
        }
    }
}
