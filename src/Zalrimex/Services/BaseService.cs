/*
 * Shared implementation for the catalog services. Each method forwards to the injected
 * IRepository<T>, supplies the flag or the empty filter and order strings that the repository call
 * needs, and converts the untyped insert and update results to int. Derived services add only a
 * paging method that wraps Pagina in their own model.
 */
using System;
using System.Collections.Generic;
using Zalrimex.Core.Data;

namespace Zalrimex.Services
{
    /// <summary>
    /// Miembros comunes de los servicios de catálogo sobre IRepository; cada servicio agrega su ListaSelAll
    /// </summary>
    public abstract class BaseService<T, TKey> where T : class, new()
    {
        protected readonly IRepository<T> repository;

        protected BaseService(IRepository<T> repository)
        {
            this.repository = repository;
        }

        public T GetByKey(TKey Key, bool ConRelaciones)
        {
            return repository.GetByKey(Key, ConRelaciones);
        }

        /// <summary>
        /// Overload for callers that hold the key as object. When TKey is int, an int argument
        /// binds to the typed overload above.
        /// </summary>
        public T GetByKey(object Key, bool ConRelaciones)
        {
            return repository.GetByKey(Key, ConRelaciones);
        }

        public IList<T> SelAll(bool ConRelaciones, string Where, string Order)
        {
            return repository.Select(Where, Order, ConRelaciones);
        }

        public IList<T> SelAll(string Where, string Order)
        {
            return SelAll(false, Where, Order);
        }

        public IList<T> SelAllComplete(bool ConRelaciones, string Where)
        {
            return repository.Select(Where, "", ConRelaciones);
        }

        public IList<T> SelAllComplete(bool ConRelaciones)
        {
            return repository.Select("", "", ConRelaciones);
        }

        /// <summary>
        /// Copies the repository page into a new List&lt;T&gt;, so each derived ListaSelAll can
        /// hand its model a List. If the repository returns null, the List constructor throws
        /// ArgumentNullException.
        /// </summary>
        protected List<T> Pagina(int startRowIndex, int maximumRows, string Where, string Order)
        {
            return new List<T>(repository.Page(startRowIndex, maximumRows, Where, Order));
        }

        public int ListaSelAllCount(string Where)
        {
            return repository.Count(Where);
        }

        /// <summary>
        /// Convert.ToInt32 maps a null result to 0 and a long such as 42L to 42. A value outside
        /// the Int32 range throws OverflowException.
        /// </summary>
        public int Insert(T entity)
        {
            return Convert.ToInt32(repository.Insert(entity));
        }

        public int Update(T entity)
        {
            return Convert.ToInt32(repository.Update(entity));
        }

        public int Update_Datos_Generales(T entity)
        {
            return Update(entity);
        }

        public bool Delete(TKey Key)
        {
            return repository.Delete(Key);
        }
    }
}
