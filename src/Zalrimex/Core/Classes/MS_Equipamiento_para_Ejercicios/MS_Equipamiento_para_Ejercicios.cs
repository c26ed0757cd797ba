/*
 * Links a Folio-keyed row to one Equipamiento_para_Ejercicios record through the nullable
 * Equipamento key and its matching object, plus a paging wrapper that holds one page of rows and a
 * row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Equipamiento_para_Ejercicios
{
    public class MS_Equipamiento_para_Ejercicios
    {
        [Key]
        public int Folio { get; set; }
        public int? Equipamento { get; set; }
        public Zalrimex.Core.Classes.Equipamiento_para_Ejercicios.Equipamiento_para_Ejercicios Equipamento_Equipamiento_para_Ejercicios { get; set; }
    }

    public class MS_Equipamiento_para_EjerciciosPagingModel
    {
        public List<MS_Equipamiento_para_Ejercicios> MS_Equipamiento_para_Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
