/*
 * Defines a record keyed by int Clave with a string Descripcion, and a paging model that bundles a
 * list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Titulos_Personales
{
    public class Titulos_Personales
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Titulos_PersonalesPagingModel
    {
        public List<Titulos_Personales> Titulos_Personaless { get; set; }
        public int RowCount { get; set; }
    }
}
