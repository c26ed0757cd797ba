/*
 * Defines a record keyed by int Clave with Descripcion and Clave_Rol strings, and a paging model
 * in which a list of these records is returned alongside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones
{
    public class Tipos_de_Usuarios_para_Promociones
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Clave_Rol { get; set; }
    }

    public class Tipos_de_Usuarios_para_PromocionesPagingModel
    {
        public List<Tipos_de_Usuarios_para_Promociones> Tipos_de_Usuarios_para_Promocioness { get; set; }
        public int RowCount { get; set; }
    }
}
