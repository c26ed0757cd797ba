/*
 * Declares the data access contract that BaseService forwards to: keyed lookup, filtered and
 * ordered selection, paging, counting, and insert, update and delete with untyped results.
 */
using System.Collections.Generic;

namespace Zalrimex.Core.Data
{
    public interface IRepository<T> where T : class, new()
    {
        T GetByKey(object key, bool conRelaciones);
        IList<T> Select(string where, string order, bool conRelaciones, params object[] valores);
        IList<T> Page(int startRowIndex, int maximumRows, string where, string order);
        int Count(string where);
        object Insert(T entity);
        object Update(T entity);
        bool Delete(object key);
    }
}
