/*
 * Holds a Clave-keyed country with its name, abbreviation and code, all as text, plus a paging
 * wrapper with one page and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Pais
{
    public class Pais
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre_del_Pais { get; set; }
        public string Abreviatura { get; set; }
        public string Codigo { get; set; }
    }

    public class PaisPagingModel
    {
        public List<Pais> Paiss { get; set; }
        public int RowCount { get; set; }
    }
}
