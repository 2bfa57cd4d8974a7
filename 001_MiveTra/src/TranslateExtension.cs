/*
 * XAML markup extension whose value is Text translated through the Translate helper with Fallback
 * passed along; ContentProperty lets Text be written as the element's content.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MiveTra.Core.Helpers;

namespace MiveTra
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public TranslateExtension() { }

        public string Text { get; set; }

        public string Fallback { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Text.Translate(Fallback);
        }
    }
}
