using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Norlanex.Windows.Controls;
using Norlanex.Windows.Controls.Design;
using Xunit;

namespace Controlli.Tests
{
    // Each test hosts the LED on a shown Form, as a program does, and reads back what it paints.
    public class GarreniaTests
    {
        private static readonly int Red = Color.Red.ToArgb();
        private static readonly int DarkRed = Color.DarkRed.ToArgb();
        private static readonly int Blue = Color.Blue.ToArgb();

        #region Helpers
        private static garrenia Shown(Form form)
        {
            garrenia led = new garrenia();
            form.Controls.Add(led);
            form.Show();
            Pump(100);
            return led;
        }

        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
                Application.DoEvents();
        }

        // lets the form repaint the LED (which sizes it), then draws it once more into a bitmap
        private static Bitmap Painted(garrenia led)
        {
            Pump(50);
            Bitmap bitmap = new Bitmap(led.Width, led.Height);
            led.DrawToBitmap(bitmap, new Rectangle(0, 0, led.Width, led.Height));
            return bitmap;
        }

        // the colour at the middle of a 16x14 LED with no text
        private static int Centre(garrenia led)
        {
            return Painted(led).GetPixel(6, 7).ToArgb();
        }

        // a large blue text, whose glyphs hold pixels of exactly that colour
        private static void Label(garrenia led)
        {
            led.Font = new Font(FontFamily.GenericSansSerif, 20);
            led.TextColor = Color.Blue;
            led.Text = "Led";
        }

        // a BLINK LED flips on every paint: read the screen, which does not repaint it
        private static int OnScreen(garrenia led, int x, int y)
        {
            using (Bitmap pixel = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(pixel))
                    g.CopyFromScreen(led.PointToScreen(new Point(x, y)), Point.Empty, pixel.Size);
                return pixel.GetPixel(0, 0).ToArgb();
            }
        }

        // the colours of the columns from..to-1
        private static int[] Columns(Bitmap bitmap, int from, int to)
        {
            return Enumerable.Range(from, to - from)
                .SelectMany(x => Enumerable.Range(0, bitmap.Height).Select(y => bitmap.GetPixel(x, y).ToArgb()))
                .ToArray();
        }
        #endregion

        #region Text
        [Fact]
        public void Text_IsDrawnBesideTheLedInItsFontAndColour()
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                Assert.Equal(new Size(16, 14), Painted(led).Size);

                Label(led);
                Bitmap bitmap = Painted(led);

                SizeF text;
                using (Graphics g = led.CreateGraphics())
                    text = g.MeasureString("Led", led.Font);
                Assert.True(text.Height > 12);
                Assert.Equal(new Size((int)(16 + text.Width), (int)text.Height), led.Size);
                Assert.Contains(Blue, Columns(bitmap, 16, bitmap.Width));
            }
        }
        #endregion

        #region Colours and shapes
        [Theory]
        [InlineData(garrenia.eLedColor.LED_COLOR_RED, "Red", "DarkRed")]
        [InlineData(garrenia.eLedColor.LED_COLOR_GREEN, "Lime", "DarkGreen")]
        [InlineData(garrenia.eLedColor.LED_COLOR_YELLOW, "Yellow", "Olive")]
        [InlineData(garrenia.eLedColor.LED_COLOR_MAGENTA, "Magenta", "DarkMagenta")]
        [InlineData(garrenia.eLedColor.LED_COLOR_BLUE, "DodgerBlue", "MidnightBlue")]
        public void LedColor_LightsInItsOwnColours(garrenia.eLedColor colour, string lit, string unlit)
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                led.LedColor = colour;
                led.LedMode = garrenia.eLedMode.LED_MODE_ON;
                Assert.Equal(Color.FromName(lit).ToArgb(), Centre(led));
                led.LedMode = garrenia.eLedMode.LED_MODE_OFF;
                Assert.Equal(Color.FromName(unlit).ToArgb(), Centre(led));
            }
        }

        // (x, y) lies inside the shape, (outX, outY) outside it, in a 16x14 LED with no text
        [Theory]
        [InlineData(garrenia.eLedType.LED_TYPE_ROUND, 6, 7, 1, 2)]
        [InlineData(garrenia.eLedType.LED_TYPE_RECTANGULAR, 6, 7, 6, 2)]
        [InlineData(garrenia.eLedType.LED_TYPE_SQUARE, 6, 7, 11, 7)]
        [InlineData(garrenia.eLedType.LED_TYPE_LEFT_TRIANGLE, 4, 7, 10, 3)]
        [InlineData(garrenia.eLedType.LED_TYPE_RIGHT_TRIANGLE, 8, 7, 2, 3)]
        public void LedType_DrawsEachShapeInTheLedColour(garrenia.eLedType type, int x, int y, int outX, int outY)
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                led.LedType = type;
                Bitmap bitmap = Painted(led);
                Assert.Equal(Red, bitmap.GetPixel(x, y).ToArgb());
                Assert.NotEqual(Red, bitmap.GetPixel(outX, outY).ToArgb());
            }
        }
        #endregion

        #region Modes
        [Fact]
        public void LedMode_OnAndOff_ShowLitThenUnlitAndEndAPing()
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                led.Duration = 100;
                led.LedMode = garrenia.eLedMode.LED_MODE_PING;
                led.LedMode = garrenia.eLedMode.LED_MODE_ON;
                Pump(400);
                Assert.Equal(garrenia.eLedMode.LED_MODE_ON, led.LedMode);
                Assert.Equal(Red, Centre(led));

                led.LedMode = garrenia.eLedMode.LED_MODE_OFF;
                Assert.Equal(DarkRed, Centre(led));
            }
        }

        [Fact]
        public void LedMode_Ping_LightsThenTurnsOffAfterDuration()
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                led.Duration = 300;
                Stopwatch watch = Stopwatch.StartNew();
                led.LedMode = garrenia.eLedMode.LED_MODE_PING;
                Assert.Equal(garrenia.eLedMode.LED_MODE_ON, led.LedMode);
                Assert.Equal(Red, Centre(led));

                while (led.LedMode != garrenia.eLedMode.LED_MODE_OFF && watch.ElapsedMilliseconds < 5000)
                    Application.DoEvents();
                Assert.Equal(garrenia.eLedMode.LED_MODE_OFF, led.LedMode);
                Assert.InRange(watch.ElapsedMilliseconds, 250, 5000);
                Assert.Equal(DarkRed, Centre(led));
            }
        }

        [Fact]
        public void LedMode_Blink_AlternatesEveryInterval()
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                led.Interval = 100;
                led.Duration = 200;
                led.LedMode = garrenia.eLedMode.LED_MODE_PING;
                led.LedMode = garrenia.eLedMode.LED_MODE_BLINK;
                Pump(50);

                int last = OnScreen(led, 6, 7), changes = 0;
                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 1000)
                {
                    Application.DoEvents();
                    int now = OnScreen(led, 6, 7);
                    Assert.True(now == Red || now == DarkRed);
                    if (now != last) changes++;
                    last = now;
                }
                Assert.InRange(changes, 4, 15);
                // a ping that BLINK replaced does not turn the LED off
                Assert.Equal(garrenia.eLedMode.LED_MODE_BLINK, led.LedMode);
            }
        }
        #endregion

        #region Justification
        [Fact]
        public void LedJustification_PutsTheLedLeftOrRightOfTheText()
        {
            using (Form form = new Form())
            {
                garrenia led = Shown(form);
                Label(led);
                Bitmap bitmap = Painted(led);
                int centre = (led.Height - 12) / 2 + 6;
                Assert.Equal(Red, bitmap.GetPixel(5, centre).ToArgb());
                Assert.DoesNotContain(Blue, Columns(bitmap, 0, 16));
                Assert.Contains(Blue, Columns(bitmap, 16, led.Width));

                led.LedJustification = garrenia.eLedJustification.RIGHT;
                bitmap = Painted(led);
                Assert.Equal(Red, bitmap.GetPixel(led.Width - 13 + 5, centre).ToArgb());
                Assert.Contains(Blue, Columns(bitmap, 0, led.Width - 13));
                Assert.DoesNotContain(Blue, Columns(bitmap, led.Width - 13, led.Width));
            }
        }
        #endregion

        #region Interval and Duration
        [Fact]
        public void IntervalAndDuration_RefuseZeroOrLess()
        {
            garrenia led = new garrenia();
            ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => led.Interval = 0);
            Assert.Contains("Le temps doit être supérieur à zéro.", e.Message);
            e = Assert.Throws<ArgumentOutOfRangeException>(() => led.Duration = -5);
            Assert.Contains("Le temps doit être supérieur à zéro.", e.Message);
            Assert.Equal(1000, led.Interval);
            Assert.Equal(10000, led.Duration);
        }
        #endregion

        #region Design time
        [Fact]
        public void Designer_IsALedDesignerThatMovesAndSizesTheLed()
        {
            using (DesignSurface surface = new DesignSurface())
            {
                surface.BeginLoad(typeof(Form));
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                garrenia led = (garrenia)host.CreateComponent(typeof(garrenia));

                LedDesigner designer = Assert.IsType<LedDesigner>(host.GetDesigner(led));
                SelectionRules wanted = SelectionRules.Moveable | SelectionRules.AllSizeable;
                Assert.Equal(wanted, designer.SelectionRules & wanted);
            }
        }
        #endregion
    }
}
