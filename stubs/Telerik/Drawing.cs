/*
 * Units, geometry, styles and barcode encoders of the Telerik Reporting stand-in (see Report.cs).
 * Style settings are nullable: an unset one falls back to the parent item's (font, colour,
 * alignment) or to the renderer's default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Point,
        Pixel,
        Cm,
        Mm,
        Inch
    }

    /// <summary>A length with its unit; sums and differences take the left operand's unit.</summary>
    public struct Unit
    {
        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public double Value { get; private set; }

        public UnitType Type { get; private set; }

        public static Unit Cm(double value) { return new Unit(value, UnitType.Cm); }
        public static Unit Mm(double value) { return new Unit(value, UnitType.Mm); }
        public static Unit Inch(double value) { return new Unit(value, UnitType.Inch); }
        public static Unit Pixel(double value) { return new Unit(value, UnitType.Pixel); }
        public static Unit Point(double value) { return new Unit(value, UnitType.Point); }

        private static double PointsPer(UnitType type)
        {
            switch (type)
            {
                case UnitType.Cm: return 72 / 2.54;
                case UnitType.Mm: return 72 / 25.4;
                case UnitType.Inch: return 72;
                case UnitType.Pixel: return 0.75;
                default: return 1;
            }
        }

        /// <summary>The length in typographic points (1/72 inch).</summary>
        public double ToPoints()
        {
            return Value * PointsPer(Type);
        }

        private static Unit FromPoints(double points, UnitType type)
        {
            return new Unit(points / PointsPer(type), type);
        }

        public static Unit operator +(Unit a, Unit b) { return FromPoints(a.ToPoints() + b.ToPoints(), a.Type); }
        public static Unit operator -(Unit a, Unit b) { return FromPoints(a.ToPoints() - b.ToPoints(), a.Type); }
        public static Unit operator *(Unit a, double b) { return new Unit(a.Value * b, a.Type); }

        /// <summary>Reads "0.05cm", "10px", "8pt", "1in", "5mm".</summary>
        public static Unit Parse(string text)
        {
            string s = text.Trim().ToLowerInvariant();
            string[] suffixes = { "cm", "mm", "in", "px", "pt" };
            UnitType[] types = { UnitType.Cm, UnitType.Mm, UnitType.Inch, UnitType.Pixel, UnitType.Point };
            for (int i = 0; i < suffixes.Length; i++)
                if (s.EndsWith(suffixes[i]))
                    return new Unit(double.Parse(s.Substring(0, s.Length - 2), CultureInfo.InvariantCulture), types[i]);
            return new Unit(double.Parse(s, CultureInfo.InvariantCulture), UnitType.Pixel);
        }

        public override string ToString()
        {
            // Writes the enum name after the number, as 2Cm, 1Inch or 10Pixel, unlike Telerik
            // Reporting, which writes the short suffix (2cm, 1in, 10px); Parse here reads only
            // short suffixes, so this text does not parse back.
            return Value.ToString(CultureInfo.InvariantCulture) + Type;
        }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; private set; }

        public Unit Y { get; private set; }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; private set; }

        public Unit Height { get; private set; }
    }

    public struct MarginsU
    {
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Unit Left { get; private set; }
        public Unit Right { get; private set; }
        public Unit Top { get; private set; }
        public Unit Bottom { get; private set; }
    }

    public enum BorderType
    {
        None,
        Solid,
        Dashed,
        Dotted,
        Double,
        Groove,
        Ridge,
        Inset,
        Outset
    }

    public enum HorizontalAlign
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum VerticalAlign
    {
        Top,
        Middle,
        Bottom
    }

    public enum ImageSizeMode
    {
        AutoSize,
        Center,
        Normal,
        ScaleProportional,
        Stretch
    }

    public enum BackgroundRepeat
    {
        Repeat,
        RepeatX,
        RepeatY,
        NoRepeat
    }

    /// <summary>One setting per side; a side left unset takes Default.</summary>
    public class Sides<T> where T : struct
    {
        public T? Default { get; set; }
        public T? Top { get; set; }
        public T? Bottom { get; set; }
        public T? Left { get; set; }
        public T? Right { get; set; }
    }

    public class BorderTypes : Sides<BorderType>
    {
    }

    public class BorderColors : Sides<Color>
    {
    }

    public class BorderWidths : Sides<Unit>
    {
    }

    public class Paddings
    {
        public Unit? Left { get; set; }
        public Unit? Right { get; set; }
        public Unit? Top { get; set; }
        public Unit? Bottom { get; set; }
    }

    public class FontInfo
    {
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public Unit? Size { get; set; }
        public string Name { get; set; }
    }

    public class BackgroundImageInfo
    {
        public string MimeType { get; set; }
        public BackgroundRepeat? Repeat { get; set; }
    }

    public class Style
    {
        public Style()
        {
            Font = new FontInfo();
            BorderStyle = new BorderTypes();
            BorderColor = new BorderColors();
            BorderWidth = new BorderWidths();
            Padding = new Paddings();
            BackgroundImage = new BackgroundImageInfo();
        }

        public Color? BackgroundColor { get; set; }
        public Color? Color { get; set; }
        public bool? Visible { get; set; }
        public HorizontalAlign? TextAlign { get; set; }
        public VerticalAlign? VerticalAlign { get; set; }
        public FontInfo Font { get; private set; }
        public BorderTypes BorderStyle { get; private set; }
        public BorderColors BorderColor { get; private set; }
        public BorderWidths BorderWidth { get; private set; }
        public Paddings Padding { get; private set; }
        public BackgroundImageInfo BackgroundImage { get; private set; }
    }

    /// <summary>When all its filters hold for an item's data, the rule's style settings apply.</summary>
    public class FormattingRule
    {
        public FormattingRule()
        {
            Filters = new List<Filter>();
            Style = new Style();
        }

        public List<Filter> Filters { get; private set; }

        public Style Style { get; private set; }
    }

    public interface ISelector
    {
        bool Matches(ReportItemBase item);
    }

    /// <summary>Selects the items of a type and of the types derived from it.</summary>
    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }

        public bool Matches(ReportItemBase item)
        {
            return item != null && Type.IsInstanceOfType(item);
        }
    }

    /// <summary>Style settings for the items any of its selectors selects.</summary>
    public class StyleRule
    {
        public StyleRule()
        {
            Selectors = new List<ISelector>();
            Style = new Style();
        }

        public List<ISelector> Selectors { get; private set; }

        public Style Style { get; private set; }
    }
}

namespace Telerik.Reporting
{
    public class StyleSheet : List<Drawing.StyleRule>
    {
    }
}

namespace Telerik.Reporting.Barcodes
{
    public abstract class Encoder
    {
    }

    /// <summary>QR code symbology; the renderer draws the modules QRCoder computes.</summary>
    public class QRCodeEncoder : Encoder
    {
        public QRCodeEncoder()
        {
            ErrorCorrectionLevel = QRCode.ErrorCorrectionLevel.M;
        }

        public QRCode.ErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
    }
}

namespace Telerik.Reporting.Barcodes.QRCode
{
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }
}
