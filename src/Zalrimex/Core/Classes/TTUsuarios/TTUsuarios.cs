/*
 * Defines a record holding only the int IdUsuario key, and a paging model that carries a list of
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.TTUsuarios
{
    public class TTUsuarios
    {
        [Key]
        public int IdUsuario { get; set; }
    }

    public class TTUsuariosPagingModel
    {
        public List<TTUsuarios> TTUsuarioss { get; set; }
        public int RowCount { get; set; }
    }
}
