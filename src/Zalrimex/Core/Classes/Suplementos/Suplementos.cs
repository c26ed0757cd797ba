/*
 * Defines a record keyed by int Clave with a string Descripcion, and a paging model that pairs a
 * list of these records with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Suplementos
{
    public class Suplementos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class SuplementosPagingModel
    {
        public List<Suplementos> Suplementoss { get; set; }
        public int RowCount { get; set; }
    }
}
