/*
 * Builds the grammar's parse table on first request and caches it on the grammar, using
 * double-checked locking so concurrent callers reuse one table.
 */
namespace Synetors.Documents.Parsing
{
    public sealed partial class TSqlLanguage : LanguageBase
    {
        protected internal override Synetors.Documents.Parsing.ParseTable GetParseTable()
        {
            Synetors.Documents.Parsing.ParseTable @__table = base.Grammar.CachedParseTable;
            if ((@__table == null))
            {
                bool __lock = false;
                try
                {
                    // The ref flag lets the finally block release the lock only if it was actually
                    // acquired.
                    System.Threading.Monitor.Enter(_syncLock, ref __lock);
                    // Re-read under the lock, since another thread may have built the table while
                    // this one waited.
                    @__table = base.Grammar.CachedParseTable;
                    if ((@__table == null))
                    {
                        @__table = this.GetParseTableHelper();
                        base.Grammar.CachedParseTable = @__table;
                    }
                }
                finally
                {
                    if (__lock)
                    {
                        System.Threading.Monitor.Exit(_syncLock);
                    }
                }
            }
            return @__table;
        }
    }
}
