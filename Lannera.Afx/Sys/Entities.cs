namespace Lannera.Afx.Sys
{
   using System.ComponentModel.DataAnnotations;
   using System.ComponentModel.DataAnnotations.Schema;
   using System.Web.Mvc;

   /// <summary>A kind of record that the framework keeps, and where it is stored.</summary>
   public class Entity
   {
      [Key]
      public int EntityID { get; set; }

      public string EntityName { get; set; }

      public string EntityTableName { get; set; }

      public string EntityKey { get; set; }

      public string EntityViewName { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>A named setting; the name is its key.</summary>
   public class Setting
   {
      [Key]
      [DatabaseGenerated(DatabaseGeneratedOption.None)]
      public string SettingName { get; set; }

      [AllowHtml]
      public string SettingValue { get; set; }

      public bool IsCancelled { get; set; }
   }
}
