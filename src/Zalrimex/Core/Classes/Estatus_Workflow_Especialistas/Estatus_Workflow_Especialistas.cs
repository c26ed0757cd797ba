/*
 * Lookup row of a Clave key whose text column is named Estatus rather than Descripcion, plus a
 * paging wrapper with a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Workflow_Especialistas
{
    public class Estatus_Workflow_Especialistas
    {
        [Key]
        public int Clave { get; set; }
        public string Estatus { get; set; }
    }

    public class Estatus_Workflow_EspecialistasPagingModel
    {
        public List<Estatus_Workflow_Especialistas> Estatus_Workflow_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
