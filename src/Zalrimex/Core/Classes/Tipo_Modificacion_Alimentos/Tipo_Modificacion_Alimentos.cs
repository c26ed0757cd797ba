/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model that carries
 * a list of these records and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_Modificacion_Alimentos
{
    public class Tipo_Modificacion_Alimentos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_Modificacion_AlimentosPagingModel
    {
        public List<Tipo_Modificacion_Alimentos> Tipo_Modificacion_Alimentoss { get; set; }
        public int RowCount { get; set; }
    }
}
