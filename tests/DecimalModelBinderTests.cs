/*
 * Binds a posted field named x as a decimal through DecimalModelBinder and checks the result for
 * each row. An expected value of null means the bind must throw FormatException. Any other
 * expected text is parsed with the invariant culture, so "2.5" must bind to 2.5, while NaN,
 * Infinity and empty text must bind to 0.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.Collections.Specialized;
   using System.Globalization;
   using System.Web.Mvc;
   using Lannera.Afx.Admin.Web.FrameworkExtensions;
   using Xunit;

   public class DecimalModelBinderTests
   {
      [Theory]
      [InlineData("NaN", "0")]
      [InlineData("Infinity", "0")]
      [InlineData("", "0")]
      [InlineData("2.5", "2.5")]
      [InlineData("abc", null)]
      public void BindsNumbersAndNonNumbersAsZeroAndFailsOnOtherText(string posted, string expected)
      {
         var context = new ModelBindingContext
         {
            ModelName = "x",
            ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(decimal)),
            ValueProvider = new NameValueCollectionValueProvider(new NameValueCollection { { "x", posted } }, CultureInfo.InvariantCulture)
         };
         Func<object> bind = () => new DecimalModelBinder().BindModel(new ControllerContext(), context);
         if (expected == null)
         {
            Assert.Throws<FormatException>(bind);
         }
         else
         {
            Assert.Equal(decimal.Parse(expected, CultureInfo.InvariantCulture), bind());
         }
      }
   }
}
