/*
 * Paints a button as a rounded pill in one of two color schemes, chosen once by the primary flag.
 * The constructor turns on user painting, so OnPaint replaces the standard button drawing. The
 * mouse and focus overrides record state and invalidate. Each repaint reads _hover, Focused and
 * Enabled to choose its colors.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public partial class Pill : Button
{
    private readonly bool _primary;
    /// <summary>
    /// Read only in OnPaint, so every change must be followed by Invalidate.
    /// </summary>
    private bool _hover;

    public Pill(string text, bool primary)
    {
        Text = text;
        _primary = primary;
        FlatStyle = FlatStyle.Flat;
        FlatAppearance.BorderSize = 0;
        UseVisualStyleBackColor = false;
        BackColor = Color.FromArgb(32, 22, 17);
        ForeColor = Color.FromArgb(255, 243, 230);
        Cursor = Cursors.Hand;
        DoubleBuffered = true;
        Font = new Font("Segoe UI", 9.25f, primary ? FontStyle.Bold : FontStyle.Regular);
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        // UserPaint hands drawing to OnPaint; the dark BackColor still shows in the corners
        // outside the rounded path.
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        Color gold = Color.FromArgb(196, 161, 107), brown = Color.FromArgb(139, 107, 51), cream = Color.FromArgb(255, 243, 230);
        // Hover lightens either scheme: primary goes gold to paler gold, secondary dark brown to
        // lighter brown.
        Color fill = _primary ? (_hover ? Color.FromArgb(210, 176, 125) : gold) : (_hover ? Color.FromArgb(73, 39, 19) : Color.FromArgb(57, 33, 16));
        Color text = _primary ? Color.FromArgb(53, 35, 29) : cream;
        if (!Enabled) text = Color.FromArgb(150, 130, 110);
        Color edge = _primary ? gold : brown;
        // Inset keeps strokes inside the control: a 100 by 30 button gives 1,1,97,27.
        Rectangle r = new Rectangle(1, 1, Width - 3, Height - 3);
        // Round uses 22 as the arc's bounding size, so corners curve with radius 11.
        using (GraphicsPath p = Round(r, 22)) {
            using (SolidBrush b = new SolidBrush(fill)) e.Graphics.FillPath(b, p);
            using (Pen pen = new Pen(edge, 1.4f)) e.Graphics.DrawPath(pen, p);
            if (Focused) using (Pen pen = new Pen(gold, 2f)) e.Graphics.DrawPath(pen, p);
            // Translucent top highlight, from x 22 to 77 on a 100-pixel-wide button.
            using (Pen hi = new Pen(Color.FromArgb(145, 220, 188, 143), 2)) { hi.StartCap = LineCap.Round; hi.EndCap = LineCap.Round; e.Graphics.DrawLine(hi, 22, 6, Width - 23, 6); }
        }
        // Drawn last so the label sits above fill and highlight.
        TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, text,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);
    }

    protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
    protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }
    protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }
    protected override void OnLostFocus(EventArgs e) { Invalidate(); base.OnLostFocus(e); }

    private static GraphicsPath Round(Rectangle r, int radius)
    {
        GraphicsPath p = new GraphicsPath();
        // Arcs run clockwise from top-left; CloseFigure joins the last back to the first.
        p.AddArc(r.X, r.Y, radius, radius, 180, 90);
        p.AddArc(r.Right - radius, r.Y, radius, radius, 270, 90);
        p.AddArc(r.Right - radius, r.Bottom - radius, radius, radius, 0, 90);
        p.AddArc(r.X, r.Bottom - radius, radius, radius, 90, 90);
        p.CloseFigure();
        return p;
    }
}
