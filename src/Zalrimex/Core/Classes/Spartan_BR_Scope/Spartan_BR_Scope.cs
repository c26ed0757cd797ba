/*
 * Holds just a ScopeId key typed as short, limiting ids to -32768 through 32767, plus a paging
 * model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Scope
{
    public class Spartan_BR_Scope
    {
        [Key]
        public short ScopeId { get; set; }
    }

    public class Spartan_BR_ScopePagingModel
    {
        public List<Spartan_BR_Scope> Spartan_BR_Scopes { get; set; }
        public int RowCount { get; set; }
    }
}
