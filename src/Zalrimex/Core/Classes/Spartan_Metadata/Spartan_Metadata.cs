/*
 * Defines a record keyed by an int AttributeId, its only property, and a wrapper pairing a list of
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Metadata
{
    public class Spartan_Metadata
    {
        [Key]
        public int AttributeId { get; set; }
    }

    public class Spartan_MetadataPagingModel
    {
        public List<Spartan_Metadata> Spartan_Metadatas { get; set; }
        public int RowCount { get; set; }
    }
}
