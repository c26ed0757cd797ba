/*
 * Entity with only a Folio key, plus a paging wrapper holding a list of them and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Empresas
{
    public class Empresas
    {
        [Key]
        public int Folio { get; set; }
    }

    public class EmpresasPagingModel
    {
        public List<Empresas> Empresass { get; set; }
        public int RowCount { get; set; }
    }
}
