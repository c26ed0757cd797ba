/*
 * Declares only an integer Key_Peer_Review primary key and no other fields, plus a paging model
 * pairing a list of rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Peer_Review
{
    public class Spartan_BR_Peer_Review
    {
        [Key]
        public int Key_Peer_Review { get; set; }
    }

    public class Spartan_BR_Peer_ReviewPagingModel
    {
        public List<Spartan_BR_Peer_Review> Spartan_BR_Peer_Reviews { get; set; }
        public int RowCount { get; set; }
    }
}
