// Stand-in for SharpDX.DirectWrite (Windows' DirectWrite): the text formats that
// WindowRenderTarget.DrawText in Direct2D1.cs draws with System.Drawing.
using System;

namespace SharpDX.DirectWrite
{
    public enum FontWeight
    {
        Bold = 700
    }

    public enum FontStyle
    {
        Normal
    }

    public enum TextAlignment
    {
        Center
    }

    public enum ParagraphAlignment
    {
        Center
    }

    public class Factory : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class TextFormat : IDisposable
    {
        internal readonly System.Drawing.Font Font;

        public TextAlignment TextAlignment { get; set; }

        public ParagraphAlignment ParagraphAlignment { get; set; }

        public TextFormat(Factory factory, string fontFamilyName, FontWeight fontWeight, FontStyle fontStyle, float fontSize)
        {
            // fontStyle is ignored and any weight under Bold gives a regular font, whereas
            // DirectWrite honours both.
            System.Drawing.FontStyle style = fontWeight >= FontWeight.Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
            Font = new System.Drawing.Font(fontFamilyName, fontSize, style, System.Drawing.GraphicsUnit.Pixel);
        }

        internal System.Drawing.StringFormat GetStringFormat()
        {
            // DirectWrite does not clip text to its layout box.
            System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip);
            format.Alignment = TextAlignment == TextAlignment.Center ? System.Drawing.StringAlignment.Center : System.Drawing.StringAlignment.Near;
            format.LineAlignment = ParagraphAlignment == ParagraphAlignment.Center ? System.Drawing.StringAlignment.Center : System.Drawing.StringAlignment.Near;
            return format;
        }

        public void Dispose()
        {
            Font.Dispose();
        }
    }
}
