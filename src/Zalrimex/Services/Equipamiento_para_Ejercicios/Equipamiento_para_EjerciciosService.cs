/*
 * Serves Equipamiento_para_Ejercicios records like the other BaseService-derived services with an
 * int key. Unlike them, its interface also lists a SelAll that takes just where and order, which
 * the base class must provide as well.
 */
namespace Zalrimex.Services.Equipamiento_para_Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Equipamiento_para_Ejercicios;
    using Zalrimex.Core.Data;

    public interface IEquipamiento_para_EjerciciosService
    {
        Equipamiento_para_Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<Equipamiento_para_Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// Overload resolution keeps the two SelAll forms apart. SelAll("x", "y") can bind only
        /// here, since a string does not convert to bool, while SelAll() or SelAll(true) picks the
        /// form above.
        /// </summary>
        IList<Equipamiento_para_Ejercicios> SelAll(string where, string order);
        IList<Equipamiento_para_Ejercicios> SelAllComplete(bool ConRelaciones = false);
        Equipamiento_para_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Equipamiento_para_Ejercicios entity);
        int Update(Equipamiento_para_Ejercicios entity);
        int Update_Datos_Generales(Equipamiento_para_Ejercicios entity);
        bool Delete(int Key);
    }

    public class Equipamiento_para_EjerciciosService : BaseService<Equipamiento_para_Ejercicios, int>, IEquipamiento_para_EjerciciosService
    {
        public Equipamiento_para_EjerciciosService(IRepository<Equipamiento_para_Ejercicios> repository) : base(repository)
        {
        }

        public Equipamiento_para_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Forwards the paging arguments to Pagina unchanged and stores the result in
            // Equipamiento_para_Ejercicioss.
            return new Equipamiento_para_EjerciciosPagingModel { Equipamiento_para_Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
