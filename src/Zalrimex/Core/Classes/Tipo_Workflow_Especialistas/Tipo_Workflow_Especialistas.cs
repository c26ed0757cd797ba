/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model whose list of
 * these records is paired with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_Workflow_Especialistas
{
    public class Tipo_Workflow_Especialistas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_Workflow_EspecialistasPagingModel
    {
        public List<Tipo_Workflow_Especialistas> Tipo_Workflow_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
