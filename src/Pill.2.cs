using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

public class Pill : Button {
    bool primary;
    public Pill(string text, bool accent) {
        Text = text; primary = accent; FlatStyle = FlatStyle.Flat;
        FlatAppearance.BorderSize = 0;
        UseVisualStyleBackColor = false;
        BackColor = Color.FromArgb(32, 22, 17);
        ForeColor = Color.FromArgb(255, 243, 230);
        Font = new Font("Segoe UI", 10F, FontStyle.Regular);
        Cursor = Cursors.Hand;
        // UserPaint hands all drawing to OnPaint below, and double buffering avoids flicker while
        // the pill is redrawn.
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }
    protected override void OnPaintBackground(PaintEventArgs e) {
        // Clearing to the parent's colour makes the corners outside the pill blend in. Without a
        // parent, the button's own BackColor is used.
        e.Graphics.Clear(Parent == null ? BackColor : Parent.BackColor);
    }
    protected override void OnPaint(PaintEventArgs e) {
        Graphics g = e.Graphics; g.Clear(Parent == null ? BackColor : Parent.BackColor); g.SmoothingMode = SmoothingMode.AntiAlias;
        // The one-pixel inset keeps the outline pen inside the client area. Setting the arc
        // diameter to the full height makes each end a semicircle.
        Rectangle r = new Rectangle(1, 1, Width - 3, Height - 3); int d = r.Height;
        using (GraphicsPath p = new GraphicsPath()) {
            // The left arc starts at 90 degrees and the right at -90, and CloseFigure joins them
            // with straight top and bottom edges.
            p.AddArc(r.X, r.Y, d, d, 90, 180); p.AddArc(r.Right - d, r.Y, d, d, -90, 180); p.CloseFigure();
            using (LinearGradientBrush b = new LinearGradientBrush(r, primary ? Color.FromArgb(124, 80, 41) : Color.FromArgb(78, 60, 49), Color.FromArgb(43, 29, 21), 90F)) g.FillPath(b, p);
            using (Pen pen = new Pen(Color.FromArgb(190, 154, 98), 1)) g.DrawPath(pen, p);
            // The highlight is inset 22 pixels from each side at y=6. Below a width of 45 its
            // start lies past its end.
            using (Pen hi = new Pen(Color.FromArgb(145, 220, 188, 143), 2)) { hi.StartCap = LineCap.Round; hi.EndCap = LineCap.Round; g.DrawLine(hi, 22, 6, Width - 23, 6); }
        }
    // Disabled text uses a fixed muted colour because user painting skips the default disabled
    // look.
    TextRenderer.DrawText(g, Text, Font, r, Enabled ? ForeColor : Color.FromArgb(150, 130, 110), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
    }
}
