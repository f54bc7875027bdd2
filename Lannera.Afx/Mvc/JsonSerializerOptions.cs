namespace Lannera.Afx.Mvc
{
   using System;

   /// <summary>How Controller.Json writes its data.</summary>
   [Flags]
   public enum JsonSerializerOptions
   {
      None = 0,

      /// <summary>Members that hold other entities are left out.</summary>
      ExcludeAllReferenceEntities = 1,

      /// <summary>GET is answered too, and a member that leads back to an object already written is left out.</summary>
      AllowGetWithCircularReference = 2,

      /// <summary>Dates are written as ISO 8601 text.</summary>
      IsoCulture = 4
   }
}
