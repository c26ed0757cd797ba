/*
 * Lookup row keyed by Folio with a Descripcion text, plus a paging wrapper that holds a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Genero_Ejercicios
{
    public class Genero_Ejercicios
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Genero_EjerciciosPagingModel
    {
        public List<Genero_Ejercicios> Genero_Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
