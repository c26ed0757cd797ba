/*
 * Lookup row keyed by Folio rather than Clave, with a Descripcion text, plus a paging wrapper that
 * pairs a list of rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Equipamiento_para_Ejercicios
{
    public class Equipamiento_para_Ejercicios
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Equipamiento_para_EjerciciosPagingModel
    {
        public List<Equipamiento_para_Ejercicios> Equipamiento_para_Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
