using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class Pill : Control
{
    private readonly bool _primary;
    private bool _hover;

    /// <summary>
    /// Rounded button. Primary buttons use a bold font and a gold fill; the others use a brown fill
    /// and edge.
    /// </summary>
    public Pill(string text, bool primary)
    {
        Text = text;
        _primary = primary;
        BackColor = Color.FromArgb(32, 22, 17);
        DoubleBuffered = true;
        Font = new Font("Segoe UI", 9.25f, primary ? FontStyle.Bold : FontStyle.Regular);
        // Together with DoubleBuffered this draws into a buffer and skips background erasing, so
        // hovering does not flicker.
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        Color gold = Color.FromArgb(196, 161, 107), brown = Color.FromArgb(139, 107, 51), cream = Color.FromArgb(255, 243, 230);
        Color fill = _primary ? (_hover ? Color.FromArgb(210, 176, 125) : gold) : (_hover ? Color.FromArgb(73, 39, 19) : Color.FromArgb(57, 33, 16));
        Color text = _primary ? Color.FromArgb(53, 35, 29) : cream;
        Color edge = _primary ? gold : brown;
        // The shape is inset by one pixel on each side, so the 1.4 and 2 pixel edges are not
        // clipped at the control border.
        Rectangle r = new Rectangle(1, 1, Width - 3, Height - 3);
        using (GraphicsPath p = Round(r, 22)) {
            using (SolidBrush b = new SolidBrush(fill)) e.Graphics.FillPath(b, p);
            using (Pen pen = new Pen(edge, 1.4f)) e.Graphics.DrawPath(pen, p);
            // A thicker gold outline on top of the normal edge shows keyboard focus.
            if (Focused) using (Pen pen = new Pen(gold, 2f)) e.Graphics.DrawPath(pen, p);
        }
        TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, text,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);
    }

    protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
    protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }
    /// <summary>
    /// Focus changes only change the outline, so a repaint is all that is needed.
    /// </summary>
    protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }
    protected override void OnLostFocus(EventArgs e) { Invalidate(); base.OnLostFocus(e); }

    /// <summary>
    /// Builds the four corner arcs clockwise from the top left; CloseFigure adds the straight sides
    /// between them. Radius is used as the arc's diameter, so 22 gives corners of radius 11.
    /// </summary>
    private static GraphicsPath Round(Rectangle r, int radius)
    {
        GraphicsPath p = new GraphicsPath();
        p.AddArc(r.X, r.Y, radius, radius, 180, 90);
        p.AddArc(r.Right - radius, r.Y, radius, radius, 270, 90);
        p.AddArc(r.Right - radius, r.Bottom - radius, radius, radius, 0, 90);
        p.AddArc(r.X, r.Bottom - radius, radius, radius, 90, 90);
        p.CloseFigure();
        return p;
    }
}
