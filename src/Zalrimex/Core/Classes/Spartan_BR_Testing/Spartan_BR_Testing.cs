/*
 * Only an integer Key_Testing primary key is declared, with a paging model holding a list of these
 * rows and a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Testing
{
    public class Spartan_BR_Testing
    {
        [Key]
        public int Key_Testing { get; set; }
    }

    public class Spartan_BR_TestingPagingModel
    {
        public List<Spartan_BR_Testing> Spartan_BR_Testings { get; set; }
        public int RowCount { get; set; }
    }
}
