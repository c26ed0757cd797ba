/*
 * Defines a record whose only property is an int [Key] User_Favorite_Object_Id, plus a wrapper
 * holding a list of these records beside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Favorite_Object
{
    public class Spartan_User_Favorite_Object
    {
        [Key]
        public int User_Favorite_Object_Id { get; set; }
    }

    public class Spartan_User_Favorite_ObjectPagingModel
    {
        public List<Spartan_User_Favorite_Object> Spartan_User_Favorite_Objects { get; set; }
        public int RowCount { get; set; }
    }
}
