// Stand-in for SharpDX.Direct2D1 (Windows' Direct2D): the factory, render target, brushes and
// geometries that EasyJoy32 draws with, painted with System.Drawing into a frame that EndDraw puts
// on the control whose handle HwndRenderTargetProperties.Hwnd carries.
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SharpDX.Direct2D1
{
    public enum AlphaMode
    {
        Ignore = 3
    }

    public enum PresentOptions
    {
        None
    }

    public enum RenderTargetType
    {
        Hardware = 2
    }

    public enum RenderTargetUsage
    {
        None
    }

    public enum FeatureLevel
    {
        Level_DEFAULT
    }

    public enum TextAntialiasMode
    {
        Cleartype = 1
    }

    public enum FigureBegin
    {
        Filled
    }

    public enum FigureEnd
    {
        Open,
        Closed
    }

    public struct PixelFormat
    {
        public SharpDX.DXGI.Format Format;
        public AlphaMode AlphaMode;

        public PixelFormat(SharpDX.DXGI.Format format, AlphaMode alphaMode)
        {
            Format = format;
            AlphaMode = alphaMode;
        }
    }

    public struct HwndRenderTargetProperties
    {
        public IntPtr Hwnd;
        public Size2 PixelSize;
        public PresentOptions PresentOptions;
    }

    public struct RenderTargetProperties
    {
        public RenderTargetType Type;
        public PixelFormat PixelFormat;

        /// <summary>
        /// dpiX, dpiY, usage and minLevel are dropped in this stub, while SharpDX keeps them in the
        /// struct for the render target to use.
        /// </summary>
        public RenderTargetProperties(RenderTargetType type, PixelFormat pixelFormat, float dpiX, float dpiY, RenderTargetUsage usage, FeatureLevel minLevel)
        {
            Type = type;
            PixelFormat = pixelFormat;
        }
    }

    public struct RoundedRectangle
    {
        public RectangleF Rect;
        public float RadiusX;
        public float RadiusY;
    }

    public struct Ellipse
    {
        public Vector2 Point;
        public float RadiusX;
        public float RadiusY;

        public Ellipse(Vector2 center, float radiusX, float radiusY)
        {
            Point = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
        }
    }

    public struct GradientStop
    {
        public Color4 Color;
        public float Position;
    }

    public struct RadialGradientBrushProperties
    {
        public Vector2 Center;
        public Vector2 GradientOriginOffset;
        public float RadiusX;
        public float RadiusY;
    }

    public class Factory : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public abstract class Brush : IDisposable
    {
        internal static System.Drawing.Color ToGdi(Color4 c)
        {
            Func<float, int> b = v => (int)(Math.Max(0f, Math.Min(1f, v)) * 255f + 0.5f);
            return System.Drawing.Color.FromArgb(b(c.Alpha), b(c.Red), b(c.Green), b(c.Blue));
        }

        /// <summary>
        /// Fills the shape in path with this brush.
        /// </summary>
        internal abstract void Fill(System.Drawing.Graphics g, GraphicsPath path);

        internal abstract System.Drawing.Pen GetPen(float width);

        /// <summary>
        /// Releases nothing here, where SharpDX's Dispose releases the underlying COM object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SolidColorBrush : Brush
    {
        public Color4 Color { get; set; }

        /// <summary>
        /// The render target is ignored here, whereas in Direct2D a brush belongs to the render
        /// target that created it.
        /// </summary>
        public SolidColorBrush(WindowRenderTarget renderTarget, Color4 color)
        {
            Color = color;
        }

        internal override void Fill(System.Drawing.Graphics g, GraphicsPath path)
        {
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(ToGdi(Color))) {
                g.FillPath(brush, path);
            }
        }

        internal override System.Drawing.Pen GetPen(float width)
        {
            return new System.Drawing.Pen(ToGdi(Color), width);
        }
    }

    public class GradientStopCollection : IDisposable
    {
        internal readonly GradientStop[] Stops;

        public GradientStopCollection(WindowRenderTarget renderTarget, GradientStop[] gradientStops)
        {
            Stops = (GradientStop[])gradientStops.Clone();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Shades from the first stop at Center to the last stop at RadiusX and RadiusY, and keeps the
    /// last stop beyond them.
    /// </summary>
    public class RadialGradientBrush : Brush
    {
        private readonly GradientStop[] stops;

        public Vector2 Center { get; set; }

        public float RadiusX { get; set; }

        public float RadiusY { get; set; }

        /// <summary>
        /// GradientOriginOffset is ignored, so the gradient always starts at Center, whereas
        /// Direct2D moves the gradient origin by that offset.
        /// </summary>
        public RadialGradientBrush(WindowRenderTarget renderTarget, RadialGradientBrushProperties properties, GradientStopCollection gradientStopCollection)
        {
            stops = gradientStopCollection.Stops;
            Center = properties.Center;
            RadiusX = properties.RadiusX;
            RadiusY = properties.RadiusY;
        }

        /// <summary>
        /// The colour at t, from 0 at Center to 1 at the radii, between the stops around it.
        /// </summary>
        private Color4 At(float t)
        {
            GradientStop low = stops[0], high = stops[stops.Length - 1];
            foreach (GradientStop stop in stops) {
                if (stop.Position <= t && stop.Position >= low.Position) low = stop;
                if (stop.Position >= t && stop.Position <= high.Position) high = stop;
            }
            float span = high.Position - low.Position;
            return Color4.Lerp(low.Color, high.Color, span > 0 ? (t - low.Position) / span : 0);
        }

        /// <summary>
        /// Paints the last stop over the whole shape, then ellipses shrinking toward Center in the
        /// colours between, clipped to the shape.
        /// </summary>
        internal override void Fill(System.Drawing.Graphics g, GraphicsPath path)
        {
            // Unlike Direct2D's smooth shading, this paints 25 flat fills (the whole shape, then
            // 24 ellipses), so the colour changes in visible steps.
            const int steps = 24;
            System.Drawing.Region old = g.Clip;
            g.SetClip(path, CombineMode.Intersect);
            for (int i = steps; i >= 0; i--) {
                float t = (float)i / steps, scale = t + 0.5f / steps;
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(ToGdi(At(t)))) {
                    if (i == steps) {
                        g.FillPath(brush, path);
                    }
                    else {
                        g.FillEllipse(brush, Center.X - RadiusX * scale, Center.Y - RadiusY * scale, 2 * RadiusX * scale, 2 * RadiusY * scale);
                    }
                }
            }
            g.Clip = old;
        }

        internal override System.Drawing.Pen GetPen(float width)
        {
            // Strokes take the last stop's single colour here, whereas Direct2D strokes with the
            // gradient itself.
            return new System.Drawing.Pen(ToGdi(stops[stops.Length - 1].Color), width);
        }
    }

    public class PathGeometry : IDisposable
    {
        internal readonly GraphicsPath Path = new GraphicsPath();

        public PathGeometry(Factory factory)
        {
        }

        public GeometrySink Open()
        {
            return new GeometrySink(Path);
        }

        public void Dispose()
        {
            Path.Dispose();
        }
    }

    public class GeometrySink : IDisposable
    {
        private readonly GraphicsPath path;
        private readonly List<System.Drawing.PointF> points = new List<System.Drawing.PointF>();

        internal GeometrySink(GraphicsPath _path)
        {
            path = _path;
        }

        public void BeginFigure(Vector2 startPoint, FigureBegin figureBegin)
        {
            points.Clear();
            points.Add(new System.Drawing.PointF(startPoint.X, startPoint.Y));
        }

        public void AddLine(Vector2 point)
        {
            points.Add(new System.Drawing.PointF(point.X, point.Y));
        }

        public void EndFigure(FigureEnd figureEnd)
        {
            path.StartFigure();
            if (points.Count > 1) {
                path.AddLines(points.ToArray());
            }
            if (figureEnd == FigureEnd.Closed) {
                path.CloseFigure();
            }
            points.Clear();
        }

        /// <summary>
        /// Direct2D needs Close before the geometry can be drawn, but here each figure reaches the
        /// path in EndFigure, so nothing is left to do.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class WindowRenderTarget : IDisposable
    {
        private readonly IntPtr hwnd;
        private Size2 pixelSize;
        private System.Drawing.Bitmap frame;
        private System.Drawing.Graphics graphics;

        public TextAntialiasMode TextAntialiasMode { get; set; }

        public WindowRenderTarget(Factory factory, RenderTargetProperties renderTargetProperties, HwndRenderTargetProperties hwndProperties)
        {
            hwnd = hwndProperties.Hwnd;
            pixelSize = hwndProperties.PixelSize;
            // The control shows the last frame again whenever it repaints between frames.
            Control.FromHandle(hwnd).Paint += (sender, e) =>
            {
                if (frame != null) {
                    e.Graphics.DrawImageUnscaled(frame, 0, 0);
                }
            };
        }

        /// <summary>
        /// Only records the size, and the frame bitmap is rebuilt at the next BeginDraw, whereas
        /// Direct2D resizes the target's buffer at once.
        /// </summary>
        public void Resize(Size2 size)
        {
            pixelSize = size;
        }

        public void BeginDraw()
        {
            int width = Math.Max(1, pixelSize.Width), height = Math.Max(1, pixelSize.Height);
            if (frame == null || frame.Width != width || frame.Height != height) {
                if (frame != null) {
                    graphics.Dispose();
                    frame.Dispose();
                }
                frame = new System.Drawing.Bitmap(width, height);
                graphics = System.Drawing.Graphics.FromImage(frame);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
            graphics.TextRenderingHint = TextAntialiasMode == TextAntialiasMode.Cleartype
                ? System.Drawing.Text.TextRenderingHint.ClearTypeGridFit : System.Drawing.Text.TextRenderingHint.AntiAlias;
        }

        /// <summary>
        /// Direct2D presents the frame at this point. Here the bitmap is copied onto the control
        /// instead, and nothing is shown if the control no longer exists.
        /// </summary>
        public void EndDraw()
        {
            Control control = Control.FromHandle(hwnd);
            if (control == null || control.IsDisposed) {
                return;
            }
            using (System.Drawing.Graphics g = control.CreateGraphics()) {
                g.DrawImageUnscaled(frame, 0, 0);
            }
        }

        public void Clear(Color4 clearColor)
        {
            graphics.Clear(Brush.ToGdi(clearColor));
        }

        private static GraphicsPath Rounded(RoundedRectangle r)
        {
            GraphicsPath path = new GraphicsPath();
            float w = Math.Min(2 * r.RadiusX, r.Rect.Width), h = Math.Min(2 * r.RadiusY, r.Rect.Height);
            if (w <= 0 || h <= 0) {
                path.AddRectangle(new System.Drawing.RectangleF(r.Rect.X, r.Rect.Y, r.Rect.Width, r.Rect.Height));
                return path;
            }
            path.AddArc(r.Rect.X, r.Rect.Y, w, h, 180, 90);
            path.AddArc(r.Rect.Right - w, r.Rect.Y, w, h, 270, 90);
            path.AddArc(r.Rect.Right - w, r.Rect.Bottom - h, w, h, 0, 90);
            path.AddArc(r.Rect.X, r.Rect.Bottom - h, w, h, 90, 90);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath EllipsePath(Ellipse e)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(e.Point.X - e.RadiusX, e.Point.Y - e.RadiusY, 2 * e.RadiusX, 2 * e.RadiusY);
            return path;
        }

        private void Draw(GraphicsPath path, Brush brush, float strokeWidth)
        {
            using (System.Drawing.Pen pen = brush.GetPen(strokeWidth)) {
                graphics.DrawPath(pen, path);
            }
        }

        public void FillRoundedRectangle(RoundedRectangle roundedRect, Brush brush)
        {
            using (GraphicsPath path = Rounded(roundedRect)) {
                brush.Fill(graphics, path);
            }
        }

        public void DrawRoundedRectangle(RoundedRectangle roundedRect, Brush brush, float strokeWidth)
        {
            using (GraphicsPath path = Rounded(roundedRect)) {
                Draw(path, brush, strokeWidth);
            }
        }

        public void DrawRectangle(RectangleF rect, Brush brush, float strokeWidth)
        {
            using (GraphicsPath path = new GraphicsPath()) {
                path.AddRectangle(new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height));
                Draw(path, brush, strokeWidth);
            }
        }

        public void FillEllipse(Ellipse ellipse, Brush brush)
        {
            using (GraphicsPath path = EllipsePath(ellipse)) {
                brush.Fill(graphics, path);
            }
        }

        public void DrawEllipse(Ellipse ellipse, Brush brush, float strokeWidth)
        {
            using (GraphicsPath path = EllipsePath(ellipse)) {
                Draw(path, brush, strokeWidth);
            }
        }

        public void DrawGeometry(PathGeometry geometry, Brush brush, float strokeWidth)
        {
            Draw(geometry.Path, brush, strokeWidth);
        }

        public void FillGeometry(PathGeometry geometry, Brush brush)
        {
            brush.Fill(graphics, geometry.Path);
        }

        /// <summary>
        /// Text is drawn in the colour of a solid brush, and black for any other brush.
        /// </summary>
        public void DrawText(string text, SharpDX.DirectWrite.TextFormat textFormat, RectangleF layoutRect, Brush brush)
        {
            // Direct2D paints text with whatever brush is passed, gradients included.
            SolidColorBrush solid = brush as SolidColorBrush;
            System.Drawing.Color color = solid != null ? Brush.ToGdi(solid.Color) : System.Drawing.Color.Black;
            using (System.Drawing.StringFormat format = textFormat.GetStringFormat())
            using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(color)) {
                graphics.DrawString(text, textFormat.Font, textBrush,
                    new System.Drawing.RectangleF(layoutRect.X, layoutRect.Y, layoutRect.Width, layoutRect.Height), format);
            }
        }

        public void Dispose()
        {
            if (frame != null) {
                graphics.Dispose();
                frame.Dispose();
            }
        }
    }
}
