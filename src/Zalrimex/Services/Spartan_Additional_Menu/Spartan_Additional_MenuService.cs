/*
 * Loads the additional menu entries for one user in one language by passing a parameterized filter
 * to the injected repository.
 */
namespace Zalrimex.Services.Spartan_Additional_Menu
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Additional_Menu;
    using Zalrimex.Core.Data;

    public interface ISpartan_Additional_Menu
    {
        IList<Spartan_Additional_Menu> GetMenu(int user, int languageId);
    }

    public class Spartan_Additional_MenuService : ISpartan_Additional_Menu
    {
        /// <summary>
        /// Assigned once in the constructor and read only by GetMenu.
        /// </summary>
        private readonly IRepository<Spartan_Additional_Menu> repository;

        public Spartan_Additional_MenuService(IRepository<Spartan_Additional_Menu> repository)
        {
            this.repository = repository;
        }

        public IList<Spartan_Additional_Menu> GetMenu(int user, int languageId)
        {
            // user fills @p0 and languageId fills @p1, following the order of the arguments.
            // Swapping the two arguments would filter users by language id instead.
            return repository.Select("Id_User = @p0 AND Language_Id = @p1", "Folio", false, user, languageId);
        }
    }
}
