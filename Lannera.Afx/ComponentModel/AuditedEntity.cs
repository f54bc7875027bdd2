namespace Lannera.Afx.ComponentModel
{
   using System;

   /// <summary>The stamps of an entity whose saves record when and by whom.</summary>
   public abstract class AuditedEntity
   {
      public DateTime CreatedDate { get; set; }

      public long CreatedByID { get; set; }

      public DateTime UpdatedDate { get; set; }

      public long UpdatedByID { get; set; }

      public bool IsCancelled { get; set; }

      /// <summary>Sets the updated stamps, and the created ones when the record is new.</summary>
      public void Stamp(long userID, bool isNew)
      {
         this.UpdatedDate = DateTime.Now;
         this.UpdatedByID = userID;
         if (isNew)
         {
            this.CreatedDate = this.UpdatedDate;
            this.CreatedByID = userID;
         }
      }
   }
}
