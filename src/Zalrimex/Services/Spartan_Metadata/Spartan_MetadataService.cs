/*
 * Provides Spartan_Metadata records keyed by int, and like the format services its interface
 * includes Delete. Every member other than ListaSelAll is inherited from BaseService, which
 * receives the repository passed to the constructor.
 */
namespace Zalrimex.Services.Spartan_Metadata
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Metadata;
    using Zalrimex.Core.Data;

    public interface ISpartan_MetadataService
    {
        Spartan_Metadata GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Metadata> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Metadata> SelAllComplete(bool ConRelaciones = false);
        Spartan_MetadataPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Metadata entity);
        int Update(Spartan_Metadata entity);
        /// <summary>
        /// Delete takes the same int key as GetByKey and returns bool.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_MetadataService : BaseService<Spartan_Metadata, int>, ISpartan_MetadataService
    {
        public Spartan_MetadataService(IRepository<Spartan_Metadata> repository) : base(repository)
        {
        }

        public Spartan_MetadataPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Spartan_Metadatas is set on the model.
            return new Spartan_MetadataPagingModel { Spartan_Metadatas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
