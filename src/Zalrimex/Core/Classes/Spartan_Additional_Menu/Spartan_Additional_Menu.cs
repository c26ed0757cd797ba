using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Additional_Menu
{
    /// <summary>
    /// Entrada del menú adicional de un usuario en un idioma
    /// </summary>
    public class Spartan_Additional_Menu
    {
        [Key]
        public int Folio { get; set; }
        public int? Id_User { get; set; }
        public int? Language_Id { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
    }
}
