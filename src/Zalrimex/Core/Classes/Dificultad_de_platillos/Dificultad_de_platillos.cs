/*
 * Lookup row of a Clave key and a Categoria text, plus a paging wrapper that pairs a list of them
 * with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Dificultad_de_platillos
{
    public class Dificultad_de_platillos
    {
        [Key]
        public int Clave { get; set; }
        public string Categoria { get; set; }
    }

    public class Dificultad_de_platillosPagingModel
    {
        public List<Dificultad_de_platillos> Dificultad_de_platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
