/*
 * A catalog row of an integer Clave key and a Descripcion text, plus a paging model that holds a
 * list of rows and an independent RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Seleccion_de_Rangos
{
    public class Seleccion_de_Rangos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Seleccion_de_RangosPagingModel
    {
        public List<Seleccion_de_Rangos> Seleccion_de_Rangoss { get; set; }
        public int RowCount { get; set; }
    }
}
