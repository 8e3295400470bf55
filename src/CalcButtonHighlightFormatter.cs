/*
 * A one-way XAML value converter that turns a CalcButton's Highlight into a colour resource taken
 * from the current page, which it reaches as Window.Current.Content cast to a Frame and that
 * Frame's Content cast to a Page. The converter parameter picks the role. "Background" picks among
 * four resource keys by highlight, "Foreground" picks an accent key, and any other parameter falls
 * back to "CalcPrimaryColor". ConvertBack throws NotSupportedException.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using static CalculatorApp.CalcButton;

namespace CalculatorApp
{
    public class CalcButtonHighlightFormatter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // The parameter is compared through its ToString text, so the binding must supply a
            // ConverterParameter; a null parameter throws before any lookup.
            if (parameter.ToString() == "Background")
            {
                // The value is cast with as, so the bound source must be the CalcButton itself;
                // any other object becomes null and reading Highlight throws.
                switch ((value as CalcButton).Highlight)
                {
                    case HighlightType.PRIMARY:
                        // Every lookup needs the window content to be a Frame that shows a Page,
                        // and the key must be present in that Page's Resources dictionary.
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryColor"];
                    case HighlightType.SECONDARY:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcSecondaryColor"];
                    case HighlightType.PRIMARY_LIGHT:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryColorLighter"];
                    case HighlightType.PRIMARY_DARK:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryColorDarker"];
                    // Highlight values not listed above get the same colour as PRIMARY.
                    default:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryColor"];
                }
            }
            else if (parameter.ToString() == "Foreground")
            {
                // Only SECONDARY gets CalcSecondaryAccentColor here; PRIMARY, PRIMARY_LIGHT,
                // PRIMARY_DARK and any other value all share CalcPrimaryAccentColor.
                switch ((value as CalcButton).Highlight)
                {
                    case HighlightType.PRIMARY:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryAccentColor"];
                    case HighlightType.SECONDARY:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcSecondaryAccentColor"];
                    case HighlightType.PRIMARY_LIGHT:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryAccentColor"];
                    case HighlightType.PRIMARY_DARK:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryAccentColor"];
                    default:
                        return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryAccentColor"];
                }

            }
            else
                return ((Window.Current.Content as Windows.UI.Xaml.Controls.Frame).Content as Windows.UI.Xaml.Controls.Page).Resources["CalcPrimaryColor"];
        }

        /// <summary>
        /// A binding that uses this converter must stay one-way, since any write back from the
        /// target throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }

}
