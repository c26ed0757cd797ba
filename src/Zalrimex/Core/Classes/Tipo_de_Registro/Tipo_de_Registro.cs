/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model that holds a
 * list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Registro
{
    public class Tipo_de_Registro
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_RegistroPagingModel
    {
        public List<Tipo_de_Registro> Tipo_de_Registros { get; set; }
        public int RowCount { get; set; }
    }
}
