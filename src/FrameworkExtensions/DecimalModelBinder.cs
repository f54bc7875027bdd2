/*
 * Binds decimals by turning blank, NaN and Infinity text into zero and converting any other posted
 * text directly; default binding runs only when nothing is posted.
 */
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
         ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

         // The dotted spellings are matched exactly as well, so an empty field or "NaN" binds as
         // 0m.
         if (valueResult != null && (string.IsNullOrEmpty(valueResult.AttemptedValue) || valueResult.AttemptedValue.Equals("N.aN") || valueResult.AttemptedValue.Equals("NaN") || valueResult.AttemptedValue.Equals("Infini.ty") || valueResult.AttemptedValue.Equals("Infinity")))
         {
            return 0m;
         }

         // Other text goes through Convert.ToDecimal under the current culture, and a missing
         // value falls back to the default binder.
         return valueResult == null ? base.BindModel(controllerContext, bindingContext) : Convert.ToDecimal(valueResult.AttemptedValue);
      }
   }
}
