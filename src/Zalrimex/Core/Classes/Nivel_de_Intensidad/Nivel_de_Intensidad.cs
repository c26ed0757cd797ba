/*
 * Holds a Folio-keyed entry whose only data is an intensity label, plus a paging wrapper with one
 * page of entries and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Nivel_de_Intensidad
{
    public class Nivel_de_Intensidad
    {
        [Key]
        public int Folio { get; set; }
        public string Intensidad { get; set; }
    }

    public class Nivel_de_IntensidadPagingModel
    {
        public List<Nivel_de_Intensidad> Nivel_de_Intensidads { get; set; }
        public int RowCount { get; set; }
    }
}
