/*
 * Defines a record holding only the int File_Id key, plus a paging model that lists these records
 * with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.ZalrimexFile
{
    public class ZalrimexFile
    {
        [Key]
        public int File_Id { get; set; }
    }

    public class ZalrimexFilePagingModel
    {
        public List<ZalrimexFile> ZalrimexFiles { get; set; }
        public int RowCount { get; set; }
    }
}
