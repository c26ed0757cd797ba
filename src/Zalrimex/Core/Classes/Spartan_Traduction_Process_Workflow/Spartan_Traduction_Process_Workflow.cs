/*
 * Defines a record keyed by an int Clave with two optional int fields, Object_Id and Process,
 * matching the shape of the process data record. It also defines a wrapper listing such records
 * with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Process_Workflow
{
    public class Spartan_Traduction_Process_Workflow
    {
        [Key]
        public int Clave { get; set; }
        /// <summary>
        /// Either of these nullable ints may be null independently of the other, so check each
        /// before use.
        /// </summary>
        public int? Object_Id { get; set; }
        public int? Process { get; set; }
    }

    public class Spartan_Traduction_Process_WorkflowPagingModel
    {
        public List<Spartan_Traduction_Process_Workflow> Spartan_Traduction_Process_Workflows { get; set; }
        public int RowCount { get; set; }
    }
}
