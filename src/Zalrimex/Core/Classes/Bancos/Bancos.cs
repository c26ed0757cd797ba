using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Bancos
{
    public class Bancos
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
        public string Nombre_Completo { get; set; }
        /// <summary>
        /// Codigo is held as a string, so leading zeros and letters are kept and no format is
        /// enforced here.
        /// </summary>
        public string Codigo { get; set; }
    }

    public class BancosPagingModel
    {
        public List<Bancos> Bancoss { get; set; }
        public int RowCount { get; set; }
    }
}
