/*
 * Defines a record keyed solely by an int User_Favorite_List_Id, and a wrapper pairing a list of
 * such records with an int RowCount set independently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Favorite_List
{
    public class Spartan_User_Favorite_List
    {
        [Key]
        public int User_Favorite_List_Id { get; set; }
    }

    public class Spartan_User_Favorite_ListPagingModel
    {
        public List<Spartan_User_Favorite_List> Spartan_User_Favorite_Lists { get; set; }
        public int RowCount { get; set; }
    }
}
