/*
 * Defines a record keyed by int Template_Id with a Description, an optional int
 * Template_Image_Thumbnail and a matching ZalrimexFile object, plus a paging model listing them
 * with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Template_Dashboard_Editor
{
    public class Template_Dashboard_Editor
    {
        [Key]
        public int Template_Id { get; set; }
        public string Description { get; set; }
        public int? Template_Image_Thumbnail { get; set; }
        /// <summary>
        /// An independent auto-property, so it can be null even while Template_Image_Thumbnail
        /// holds a value.
        /// </summary>
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Template_Image_Thumbnail_Zalrimex_File { get; set; }
    }

    public class Template_Dashboard_EditorPagingModel
    {
        public List<Template_Dashboard_Editor> Template_Dashboard_Editors { get; set; }
        public int RowCount { get; set; }
    }
}
