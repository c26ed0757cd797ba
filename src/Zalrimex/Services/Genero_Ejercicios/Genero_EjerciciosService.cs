/*
 * Provides CRUD, listing and paging for Genero_Ejercicios through IGenero_EjerciciosService. The
 * class adds only a constructor and ListaSelAll, so every other interface member must be an
 * inherited public member of BaseService<Genero_Ejercicios, int>.
 */
namespace Zalrimex.Services.Genero_Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Genero_Ejercicios;
    using Zalrimex.Core.Data;

    public interface IGenero_EjerciciosService
    {
        Genero_Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<Genero_Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Genero_Ejercicios> SelAllComplete(bool ConRelaciones = false);
        Genero_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Genero_Ejercicios entity);
        int Update(Genero_Ejercicios entity);
        int Update_Datos_Generales(Genero_Ejercicios entity);
        bool Delete(int Key);
    }

    public class Genero_EjerciciosService : BaseService<Genero_Ejercicios, int>, IGenero_EjerciciosService
    {
        public Genero_EjerciciosService(IRepository<Genero_Ejercicios> repository) : base(repository)
        {
        }

        public Genero_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The arguments reach Pagina unchanged and in order, and the result fills the model's
            // only assigned property. The interface's empty-string defaults for where and order
            // apply only when calling through the interface type.
            return new Genero_EjerciciosPagingModel { Genero_Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
