/*
 * Holds a colour scheme: two base colours, an accent for each, and a SolidColorBrush for each of
 * the four colours. Each accent is a fixed dark or light grey, picked by the base colour's HSL
 * lightness. A scheme is built either from the static Presets collection by a 1-based index or
 * from explicit colours and a name. Accents and brushes are computed only in the constructors, so
 * assigning Primary or Secondary later does not update them. ChangeBrightness shifts a colour's
 * HSV value within the range 0 to 1.
 */
using Microsoft.Toolkit.Uwp;
using Microsoft.Toolkit.Uwp.Helpers;
using System.Collections.ObjectModel;
using Windows.UI;
using Windows.UI.Xaml.Media;

namespace CalculatorApp
{
    public class CalcTheme
    {
        public static int CurrentPresetIndex = 0;
        public Color Primary { get; set; }
        public Color PrimaryAccent { get; private set; }
        public Color Secondary { get; set; }
        public Color SecondaryAccent { get; private set; }
        public SolidColorBrush PrimaryBrush { get; private set; }
        public SolidColorBrush SecondaryBrush { get; private set; }
        public SolidColorBrush PrimaryAccentBrush { get; private set; }
        public SolidColorBrush SecondaryAccentBrush { get; private set; }
        public string ColorSchemeName { get; set; }

        public CalcTheme(int preset = 1)
        {
            // The preset index is 1-based, runs from 1 to Presets.Count and maps to
            // Presets[preset-1]. Presets must be assigned before this constructor runs, since the
            // range check reads its Count.
            if (preset < 1 || preset > Presets.Count)
                throw new System.Exception($"Color Scheme Preset Must Be between 1 and {Presets.Count} (Inclusive)");

            Primary = Presets[preset-1].Primary;
            Secondary = Presets[preset-1].Secondary;
            // A lightness above 0.5 gets the dark grey #495057 and anything else the light grey
            // #e9ecef, so the accent is dark on light bases and light on dark ones; white, with
            // lightness 1, gets #495057.
            PrimaryAccent = Primary.ToHsl().L > 0.5 ? Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#495057") : Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#e9ecef");
            SecondaryAccent = Secondary.ToHsl().L > 0.5 ? Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#495057") : Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#e9ecef");
            PrimaryBrush = new SolidColorBrush(Primary);
            SecondaryBrush = new SolidColorBrush(Secondary);
            PrimaryAccentBrush = new SolidColorBrush(PrimaryAccent);
            SecondaryAccentBrush = new SolidColorBrush(SecondaryAccent);
            ColorSchemeName = Presets[preset - 1].ColorSchemeName;


        }

        /// <summary>
        /// Accents and brushes are derived exactly as in the preset constructor, and the name is
        /// stored as given.
        /// </summary>
        public CalcTheme(Color primary, Color secondary, string name)
        {
            this.Primary = primary;
            this.Secondary = secondary;
            PrimaryAccent = Primary.ToHsl().L > 0.5 ? Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#495057") : Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#e9ecef");
            SecondaryAccent = Secondary.ToHsl().L > 0.5 ? Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#495057") : Microsoft.Toolkit.Uwp.Helpers.ColorHelper.ToColor("#e9ecef");
            PrimaryBrush = new SolidColorBrush(Primary);
            SecondaryBrush = new SolidColorBrush(Secondary);
            PrimaryAccentBrush = new SolidColorBrush(PrimaryAccent);
            SecondaryAccentBrush = new SolidColorBrush(SecondaryAccent);
            ColorSchemeName = name;
        }

        /// <summary>
        /// The value is added to the HSV value and clamped to the range 0 to 1, with hue and
        /// saturation kept and alpha set to 1. For example, a value of 0.9 shifted by +0.2 becomes
        /// 1.0, and any transparency in the input is dropped.
        /// </summary>
        public static Color ChangeBrightness(Color color, double value)
        {
            HsvColor hsv = color.ToHsv();
            return Microsoft.Toolkit.Uwp.Helpers.ColorHelper.FromHsv(hsv.H, hsv.S, Calculator.Clamp(hsv.V + (value), 0, 1), 1.0);
        }

        public static ObservableCollection<CalcTheme> Presets { get; set; }

    }

    

}
