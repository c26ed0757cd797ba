/*
 * A catalog row of an integer Clave key and a Descripcion, referenced by Registro_en_Evento and
 * Rutinas through their Sexo_Sexo property, plus a paging wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Sexo
{
    public class Sexo
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class SexoPagingModel
    {
        public List<Sexo> Sexos { get; set; }
        public int RowCount { get; set; }
    }
}
