/*
 * Serves ZalrimexFile records by key, insert and update. The class adds only a constructor that
 * passes the repository to BaseService, so every interface member must be met by what BaseService
 * supplies.
 */
namespace Zalrimex.Services.ZalrimexFile
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.ZalrimexFile;
    using Zalrimex.Core.Data;

    public interface IZalrimexFileService
    {
        ZalrimexFile GetByKey(int Key, bool ConRelaciones = false);
        int Insert(ZalrimexFile entity);
        int Update(ZalrimexFile entity);
    }

    public class ZalrimexFileService : BaseService<ZalrimexFile, int>, IZalrimexFileService
    {
        public ZalrimexFileService(IRepository<ZalrimexFile> repository) : base(repository)
        {
        }
    }
}
