/*
 * Defines a record keyed by int Detail_Id with Row_Number and Columns, and a paging model listing
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Template_Dashboard_Detail
{
    public class Template_Dashboard_Detail
    {
        [Key]
        public int Detail_Id { get; set; }
        /// <summary>
        /// Typed as a string, so any numeric ordering has to be done by whoever parses it.
        /// </summary>
        public string Row_Number { get; set; }
        public string Columns { get; set; }
    }

    public class Template_Dashboard_DetailPagingModel
    {
        public List<Template_Dashboard_Detail> Template_Dashboard_Details { get; set; }
        public int RowCount { get; set; }
    }
}
