namespace Lannera.Afx.Admin.Web.FrameworkExtensions
{
   using global::System;
   using global::System.Web.Mvc;

   /// <summary>
   /// Provides decimal Model Binding
   /// </summary>
   public class DecimalModelBinder : DefaultModelBinder
   {
      /// <summary>
      /// Bind the model as a Decimal
      /// </summary>
      public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
      {
         // Reads the raw posted text so that values a script client can send for a non-number can
         // be mapped before conversion.
         ValueProviderResult v = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

         // Empty text, "NaN" and "Infinity" (also the dotted spellings) all bind as 0 instead of
         // failing conversion. For example "NaN" becomes 0m.
         if (v != null && (string.IsNullOrEmpty(v.AttemptedValue) || v.AttemptedValue.Equals("N.aN") || v.AttemptedValue.Equals("NaN") || v.AttemptedValue.Equals("Infini.ty") || v.AttemptedValue.Equals("Infinity")))
         {
            return 0m;
         }

         // With no value posted, default binding applies; otherwise Convert.ToDecimal parses with
         // the current culture and throws on any other non-numeric text.
         return v == null ? base.BindModel(controllerContext, bindingContext) : Convert.ToDecimal(v.AttemptedValue);
      }
   }
}
