/*
 * Defines a record keyed by int Clave whose text sits in a string Vigencia, plus a paging model
 * listing them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Vigencia
{
    public class Tipo_de_Vigencia
    {
        [Key]
        public int Clave { get; set; }
        public string Vigencia { get; set; }
    }

    public class Tipo_de_VigenciaPagingModel
    {
        public List<Tipo_de_Vigencia> Tipo_de_Vigencias { get; set; }
        public int RowCount { get; set; }
    }
}
