/*
 * Paints a small indicator lamp with optional text beside it, and resizes itself to fit the text
 * on every paint. Property setters store the colour, shape, mode, placement and text settings in
 * fields and call Invalidate, and OnPaint draws from those fields. Two Forms timers drive the
 * timed modes. The ping timer fires once after Duration ms, switches the lamp off and stops
 * itself. The blink timer only invalidates every Interval ms, and OnPaint flips m_blink_on on each
 * blink-mode paint, so the lit and dark looks alternate. Dispose releases both timers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Norlanex.Windows.Controls.Design;

namespace Norlanex.Windows.Controls
{
    /// <summary>
    /// Puts a bitmap on the toolbox entry and hands design-time behaviour to LedDesigner from the
    /// Design namespace.
    /// </summary>
    [ToolboxBitmap("led.bmp"), Designer(typeof(LedDesigner))]
    public class garrenia : Control
    {
        #region Enums
        /// <summary>
        /// Takes the default values 0 to 4; OnPaint maps each value to a bright and a dark shade.
        /// </summary>
        public enum eLedColor
        {
            LED_COLOR_RED,
            LED_COLOR_GREEN,
            LED_COLOR_YELLOW,
            LED_COLOR_MAGENTA,
            LED_COLOR_BLUE
        }

        /// <summary>
        /// ON and OFF are the states that OnPaint draws; PING and BLINK are requests that the
        /// LedMode setter turns into timer activity, and PING itself is never kept as the stored
        /// mode.
        /// </summary>
        public enum eLedMode
        {
            LED_MODE_ON = 1,
            LED_MODE_OFF = 0,
            LED_MODE_PING = 2,
            LED_MODE_BLINK = 3
        }

        /// <summary>
        /// The values are spaced by two; OnPaint matches them exactly, so any other value draws no
        /// lamp shape, only the text.
        /// </summary>
        public enum eLedType
        {
            LED_TYPE_ROUND = 0,
            LED_TYPE_RECTANGULAR = 2,
            LED_TYPE_SQUARE = 4,
            LED_TYPE_LEFT_TRIANGLE = 6,
            LED_TYPE_RIGHT_TRIANGLE = 8
        }

        /// <summary>
        /// RIGHT places the lamp at the right edge with the text starting at x = 0; LEFT places the
        /// lamp at x = 0 with the text starting at x = 16.
        /// </summary>
        public enum eLedJustification
        {
            RIGHT = 1,
            LEFT = 0
        }
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// The defaults give a lit red square lamp on the left with black text; both timers start
        /// disabled, and their intervals are taken from m_interval and m_duration so that the
        /// Interval and Duration setters only need to update Interval on each timer.
        /// </summary>
        public garrenia()
        {
            m_led_color = eLedColor.LED_COLOR_RED;
            m_led_type = eLedType.LED_TYPE_SQUARE;
            m_led_mode = eLedMode.LED_MODE_ON;
            m_led_justification = eLedJustification.LEFT;

            m_text_color = Color.Black;

            m_interval = 1000;
            m_duration = 10000;

            m_ping_timer = new Timer();
            m_ping_timer.Enabled = false;
            // With the default 10000, the lamp goes dark 10 seconds after LedMode is set to PING.
            m_ping_timer.Interval = m_duration;
            m_ping_timer.Tick += new EventHandler(ping_timer_tick);

            m_blink_timer = new Timer();
            m_blink_timer.Enabled = false;
            m_blink_timer.Interval = m_interval;
            m_blink_timer.Tick += new EventHandler(blink_timer_tick);
        }

        /// <summary>
        /// The timers are released only on the explicit disposing path, before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ping_timer != null) m_ping_timer.Dispose();
                if (m_blink_timer != null) m_blink_timer.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Timer callbacks
        // timer callback for led with ping option
        private void ping_timer_tick(object source, EventArgs e)
        {
            // This acts as a one-shot: the lamp is set to OFF and the timer is disabled so it does
            // not fire again until LedMode is set to PING once more; Invalidate repaints the lamp
            // in its dark look.
            m_led_mode = eLedMode.LED_MODE_OFF;
            m_ping_timer.Enabled = false;

            Invalidate();
        }

        // timer callback for led with blink option
        private void blink_timer_tick(object source, EventArgs e)
        {
            // No state changes here; the lit/dark toggle happens inside OnPaint, so every paint in
            // blink mode, whatever causes it, moves the alternation one step.
            Invalidate();
        }
        #endregion

        #region Properties
        [
        DefaultValue(""),
        Description("Sélection du texte à afficher avec la led"),
        Category("Led")
        ]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The control repaints only when the text actually changes, and it also resizes
                // itself because OnPaint recomputes Width from the measured text.
                if (this.Text != value)
                {
                    base.Text = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// No range check is made; a value outside the enum falls through to the red shades in
        /// OnPaint.
        /// </summary>
        [Category("Led"),
        Description("Sélection de la couleur de la led")]
        public eLedColor LedColor
        {
            set
            {
                m_led_color = value;
                Invalidate();
            }
            get
            {
                return m_led_color;
            }
        }

        [Category("Led"),
        Description("Sélection du type de led")]
        public eLedType LedType
        {
            set
            {
                m_led_type = value;
                Invalidate();
            }
            get
            {
                return m_led_type;
            }
        }

        /// <summary>
        /// In the setter, PING is stored as ON and starts the ping timer; BLINK resets the phase,
        /// stops the ping timer and starts the blink timer; ON and OFF stop both timers. Reading
        /// the property therefore never returns PING.
        /// </summary>
        [Category("Led"),
        Description("Sélection du mode dans lequel se trouve la led")]
        public eLedMode LedMode
        {
            set
            {
                m_led_mode = value;
                switch (value)
                {
                    case eLedMode.LED_MODE_PING:
                        // The stored mode is ON, so the lamp paints lit until ping_timer_tick sets
                        // it to OFF.
                        m_led_mode = eLedMode.LED_MODE_ON;
                        m_ping_timer.Enabled = true;
                        break;


                    case eLedMode.LED_MODE_BLINK:
                        // With the phase set to true, the first paint after entering blink mode
                        // uses the dark look and then flips the phase to false.
                        m_blink_on = true;
                        m_ping_timer.Enabled = false;
                        m_blink_timer.Enabled = true;
                        break;

                    default:
                        m_ping_timer.Enabled = false;
                        m_blink_timer.Enabled = false;
                        break;
                }

                Invalidate();
            }
            get
            {
                return m_led_mode;
            }
        }

        [Category("Led"),
        Description("Sélection de l'emplacement de la led (droite ou gauche)")]
        public eLedJustification LedJustification
        {
            set
            {
                m_led_justification = value;
                Invalidate();
            }
            get
            {
                return m_led_justification;
            }
        }

        [
        Category("Led"),
        Description("Sélection de l'interval de clignotement de la led en ms")]
        public int Interval
        {
            // Values of zero or less are rejected before any field changes; otherwise the new
            // value is written straight to the blink timer, so a blink that is already running
            // changes speed at once.
            set
            {
                if (value <= 0)
                    throw (new ArgumentOutOfRangeException("Interval ", "Le temps doit être supérieur à zéro."));

                m_interval = value;
                m_blink_timer.Interval = value;
                Invalidate();
            }
            get
            {
                return m_interval;
            }
        }

        [
        Category("Led"),
        Description("Sélection de la durée du mode actuel de la led en ms (avant de repasser en mode off)")]
        public int Duration
        {
            // This follows the same rule as Interval but applies to the ping timer; a ping that is
            // already counting down uses the new interval.
            set
            {
                if (value <= 0)
                    throw (new ArgumentOutOfRangeException("Duration ", "Le temps doit être supérieur à zéro."));

                m_duration = value;
                m_ping_timer.Interval = value;
                Invalidate();
            }
            get
            {
                return m_duration;
            }
        }

        [Category("Led"),
        Description("Sélection de la couleur du texte de la led")]
        public Color TextColor
        {
            set
            {
                m_text_color = value;
                Invalidate();
            }
            get
            {
                return m_text_color;
            }
        }

        [Category("Led"),
        Description("Sélection de la font du texte à afficher avec la led")]
        public override Font Font
        {
            set
            {
                // Assigning an equal font is ignored, which avoids a repaint and resize.
                if (this.Font != value)
                {
                    base.Font = value;
                    Invalidate();
                }
            }
            get
            {
                return base.Font;
            }
        }
        #endregion

        #region Overrided methods
        /// <summary>
        /// Each paint first sizes the control to the text, then places the lamp and the text, picks
        /// the shades, draws the lamp shape and finally the text. For example, text measuring 40 ×
        /// 15 gives Width 56 and Height 15 (15 &gt; 12), draw_y = (15 − 12) / 2 = 1 and text_y = 0.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color color1, color2;


            SizeF szBounds = e.Graphics.MeasureString(Text, Font);

            // The 16 pixels make room for the 12-pixel lamp slot plus a gap before the text.
            Width = (int)(16 + szBounds.Width);

            // Text no taller than the 12-pixel lamp gives a fixed height of 14, so draw_y = 1 and
            // the text is centred in those 14 pixels.
            if ((int)szBounds.Height > LED_SIZE)
            {
                Height = (int)szBounds.Height;
            }
            else
            {
                Height = 14;
            }

            int Height_led = LED_SIZE;
            int Width_led = LED_SIZE;
            int draw_x = 0;
            int draw_y = (Height - LED_SIZE) / 2;
            int text_x = 0;
            int text_y = (Height - (int)szBounds.Height) / 2;

            if (m_led_justification == eLedJustification.RIGHT)
            {
                // The one-pixel inset keeps the right edge of the lamp inside the control; with
                // Width 56 the lamp starts at x = 43.
                draw_x = Width - LED_SIZE - 1;
                text_x = 0;
            }
            else
            {
                draw_x = 0;
                text_x = 16;
            }

            // set the right color for the led
            switch (m_led_color)
            {
                // color1 is the bright shade, used as the fill when the lamp is lit and for the
                // highlight when it is dark; color2 is the dark shade, used as the fill when the
                // lamp is off.
                case eLedColor.LED_COLOR_YELLOW:
                    color1 = Color.Yellow;
                    color2 = Color.Olive;
                    break;
                case eLedColor.LED_COLOR_BLUE:
                    color1 = Color.DodgerBlue;
                    color2 = Color.MidnightBlue;
                    break;
                case eLedColor.LED_COLOR_GREEN:
                    color1 = Color.Lime;
                    color2 = Color.DarkGreen;
                    break;
                case eLedColor.LED_COLOR_MAGENTA:
                    color1 = Color.Magenta;
                    color2 = Color.DarkMagenta;
                    break;
                case eLedColor.LED_COLOR_RED:
                default:
                    color1 = Color.Red;
                    color2 = Color.DarkRed;
                    break;
            }
            // the frame around led (colors, lines, etc.)
            GraphicsPath framePath = new GraphicsPath();
            // stripBrush fills the lamp body and linePen draws the small highlight strokes; both
            // start black and keep that colour if the mode matches none of the cases below.
            SolidBrush stripBrush = new SolidBrush(Color.Black);
            Pen linePen = new Pen(Color.Black, 1.0F);

            // set the pen color for the led boundaries, according to the current led state
            if (m_led_mode != eLedMode.LED_MODE_BLINK)
            {
                switch (m_led_mode)
                {
                    // OFF gives a dark body with a bright highlight, and ON gives a bright body
                    // with a white highlight.
                    case eLedMode.LED_MODE_OFF:
                        stripBrush.Color = color2;
                        linePen.Color = color1;
                        break;
                    case eLedMode.LED_MODE_ON:
                        stripBrush.Color = color1;
                        linePen.Color = Color.White;
                        break;
                }
            }
            // if the led is in blink mode, we have to determine the actual color according to the side
            else
            {
                // Each blink paint draws the opposite look from the one before. With Interval
                // 1000, the lamp is dark for about one second and lit for about one second, a full
                // cycle of roughly 2000 ms.
                if (m_blink_on)
                {
                    stripBrush.Color = color2;
                    linePen.Color = color1;

                    m_blink_on = false;
                }
                else
                {
                    stripBrush.Color = color1;
                    linePen.Color = Color.White;

                    m_blink_on = true;
                }
            }

            switch (m_led_type)
            {
                //
                // ROUND LED
                //
                case eLedType.LED_TYPE_ROUND:
                    // The lamp is a 10 × 10 ellipse inset by one pixel inside a 12 × 12 ring. The
                    // arcs start at 340° and sweep 140° clockwise, shading the right and lower
                    // side, and the three linePen strokes form a glint at the upper left.
                    Height_led = 6;
                    Width_led = 6;

                    Rectangle light_rect = new Rectangle(draw_x + 1, draw_y + 1, 10, 10);
                    Rectangle strip_rect = new Rectangle(draw_x, draw_y, LED_SIZE, LED_SIZE);

                    e.Graphics.FillEllipse(stripBrush, light_rect);
                    e.Graphics.DrawEllipse(new Pen(Color.Black, 1.0F), light_rect);
                    e.Graphics.DrawArc(new Pen(Color.Gray, 1.0F), light_rect, 340, 140);
                    e.Graphics.DrawEllipse(new Pen(Color.Gray, 1.0F), strip_rect);
                    e.Graphics.DrawArc(new Pen(Color.White, 1.0F), strip_rect, 340, 140);
                    e.Graphics.DrawLine(linePen, draw_x + 5, draw_y + 3, draw_x + 6, draw_y + 3);
                    e.Graphics.DrawLine(linePen, draw_x + 5, draw_y + 3, draw_x + 3, draw_y + 5);
                    e.Graphics.DrawLine(linePen, draw_x + 3, draw_y + 5, draw_x + 3, draw_y + 6);
                    break;

                //
                // RECTANGULAR LED
                //
                case eLedType.LED_TYPE_RECTANGULAR:
                    // This is an 11 × 6 bar; draw_y moves down by 3 so the bar sits in the middle
                    // of the 12-pixel slot.
                    Width_led = 11;
                    Height_led = 6;

                    draw_y += Height_led / 2;

                    // set the drawing rectangle
                    Rectangle rect = new Rectangle(draw_x, draw_y, Width_led, Height_led);
                    // filling
                    e.Graphics.FillRectangle(stripBrush, rect);

                    // boundary
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x, draw_y + Height_led, draw_x, draw_y);
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x, draw_y, draw_x + Width_led, draw_y);
                    // Gray right and bottom edges against black top and left edges give the bevel;
                    // the edges reach draw_x + 11, one pixel past the filled area.
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x + Width_led, draw_y + 1, draw_x + Width_led, draw_y + Height_led);
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x + Width_led, draw_y + Height_led, draw_x, draw_y + Height_led);

                    // highlight
                    e.Graphics.DrawLine(linePen, draw_x + 2, draw_y + 3, draw_x + 2, draw_y + 2);
                    e.Graphics.DrawLine(linePen, draw_x + 3, draw_y + 2, draw_x + 2, draw_y + 2);
                    break;

                //
                // SQUARE LED
                //
                case eLedType.LED_TYPE_SQUARE:
                    // The fill covers 10 × 10 pixels, and the outline lines run to draw_x + 10 and
                    // draw_y + 10 around it.
                    Width_led = 10;
                    Height_led = 10;

                    // set the drawing rectangle
                    Rectangle square_rect = new Rectangle(draw_x, draw_y, Width_led, Height_led);
                    // filling
                    e.Graphics.FillRectangle(stripBrush, square_rect);

                    // boundary
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x, draw_y + Height_led, draw_x, draw_y);
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x, draw_y, draw_x + Width_led, draw_y);
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x + Width_led, draw_y + 1, draw_x + Width_led, draw_y + Height_led);
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x + Width_led, draw_y + Height_led, draw_x, draw_y + Height_led);

                    // highlight
                    e.Graphics.DrawLine(linePen, draw_x + 2, draw_y + 4, draw_x + 2, draw_y + 2);
                    e.Graphics.DrawLine(linePen, draw_x + 2, draw_y + 2, draw_x + 4, draw_y + 2);
                    break;

                //
                // LEFT TRIANGLE
                //
                case eLedType.LED_TYPE_LEFT_TRIANGLE:
                    // The vertices are (x, y), (x, y + 12) and (x + 12, y + 6): a flat edge on the
                    // left and the tip pointing right at mid-height. Width_led also serves as the
                    // vertical extent, and the fourth point repeats the first to close the shape.
                    Height_led = 6;
                    Width_led = LED_SIZE;

                    // set the points array containing point that compose the figure
                    Point[] left_array = new Point[4];
                    left_array[0] = new Point(draw_x, draw_y);
                    left_array[1] = new Point(draw_x, draw_y + Width_led);
                    left_array[2] = new Point(draw_x + Width_led, draw_y + Height_led);
                    left_array[3] = new Point(draw_x, draw_y);

                    // filling
                    e.Graphics.FillPolygon(stripBrush, left_array);

                    // boundary        
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x, draw_y, draw_x, draw_y + Width_led);
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x, draw_y + Width_led, draw_x + Width_led, draw_y + Height_led);
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x + Width_led, draw_y + Height_led, draw_x, draw_y);

                    // highlight
                    e.Graphics.DrawLine(linePen, draw_x + Width_led - 5, draw_y + Height_led - 1, draw_x + Width_led - 5, draw_y + Height_led);
                    e.Graphics.DrawLine(linePen, draw_x + Width_led - 5, draw_y + Height_led, draw_x + Width_led - 4, draw_y + Height_led);
                    break;

                //
                // RIGHT TRIANGLE
                //
                case eLedType.LED_TYPE_RIGHT_TRIANGLE:
                    // This mirrors the left triangle: the flat edge is at x + 12 and the tip is at
                    // (x, y + 6).
                    Height_led = 6;
                    Width_led = LED_SIZE;

                    // set the points array containing point that compose the figure
                    Point[] right_array = new Point[4];
                    right_array[0] = new Point(draw_x + Width_led, draw_y);
                    right_array[1] = new Point(draw_x + Width_led, draw_y + Width_led);
                    right_array[2] = new Point(draw_x, draw_y + Height_led);
                    right_array[3] = new Point(draw_x + Width_led, draw_y);

                    // filling
                    e.Graphics.FillPolygon(stripBrush, right_array);

                    // boundary        
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x + Width_led, draw_y, draw_x + Width_led, draw_y + Width_led);
                    e.Graphics.DrawLine(new Pen(Color.Gray, 1.0F), draw_x + Width_led, draw_y + Width_led, draw_x, draw_y + Height_led);
                    e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), draw_x, draw_y + Height_led, draw_x + Width_led, draw_y);

                    // highlight
                    e.Graphics.DrawLine(linePen, draw_x + 6, draw_y + Height_led - 1, draw_x + 6, draw_y + Height_led);
                    e.Graphics.DrawLine(linePen, draw_x + 6, draw_y + Height_led, draw_x + 5, draw_y + Height_led);
                    break;
            }

            // draw the framePath
            e.Graphics.DrawPath(Pens.Black, framePath);

            // The brush, pen and path created above for this paint are released once drawing is
            // done.
            linePen.Dispose();
            stripBrush.Dispose();
            framePath.Dispose();


            // draw the text
            if (Text != string.Empty)
            {
                // The text goes at text_x and text_y, computed earlier from the justification and
                // the measured height, in m_text_color.
                SolidBrush textBrush = new SolidBrush(m_text_color);
                e.Graphics.DrawString(Text, Font, textBrush, text_x, text_y);
                textBrush.Dispose();
            }
        }
        #endregion

        private const int LED_NUMBER = 2;
        /// <summary>
        /// This is the size of the lamp slot in pixels; it is also the height threshold that
        /// decides whether the control takes the text height or 14.
        /// </summary>
        private const int LED_SIZE = 12;
        private const int TEXT_MARGE = 4;

        // led state
        private eLedColor m_led_color;
        private eLedType m_led_type;
        private eLedMode m_led_mode;
        private eLedJustification m_led_justification;
        private int m_interval;
        private int m_duration; // for the ping led

        // text state
        private Color m_text_color;

        // timer and blink state
        private Timer m_ping_timer;
        private Timer m_blink_timer;
        /// <summary>
        /// True means the next blink-mode paint draws the dark look; the LedMode setter sets it,
        /// and OnPaint flips it.
        /// </summary>
        private bool m_blink_on;
    }
}
