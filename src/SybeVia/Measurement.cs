/*
 * Turns two screen points into a distance. Each measure takes the straight-line pixel distance
 * between the points and scales it: DistantMeasurement leaves it in pixels, ManualMeasure uses a
 * user calibration where a reference line of measureUnitPx pixels equals
 * CommonClass.MeasureUnitMm, and AutoMeasure uses a per-pixel size derived from the scope mode,
 * lens and focus in MeasureView.deviceStat. The f-prefixed methods wrap the two scaled measures
 * and pick µm, mm or cm by magnitude; fAutoMeasurement also reports through MainController whether
 * the lens setting is outside the ruler's range.
 */
using System;
using SybeVia.Controller;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SybeVia
{
    public static class Measurement
    {
        private static double[,,] RULERS_VALUE = null;

        private static double G_RONI_WIDTH = 1280;
        private static double G_RONI_HEIGHT = 720;

        /// <summary>
        /// Overwritten from CommonClass.MeasureUnitMm at the start of each ManualMeasure call, so a
        /// value set here directly lasts only until the next manual measurement.
        /// </summary>
        public static double measureUnitMm = 1;
        public static int measureUnitPx = 1;    //화면상 픽셀: the calibration reference line's length

private static void ShowArrayInfo(Array arr)
        {
            Console.WriteLine("Length of Array:      {0,3}", arr.Length);
            Console.WriteLine("Number of Dimensions: {0,3}", arr.Rank);
            if (arr.Rank > 1) {
                for (int i = 1; i <= arr.Rank; i++) {
                    Console.WriteLine("   Dimension {0}: {1,3}", i, arr.GetUpperBound(i - 1) + 1);
                }
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Returns the plain pixel distance truncated toward zero by the int cast: (0,0) to (3,4)
        /// gives "5", and (0,0) to (1,1), about 1.414, gives "1".
        /// </summary>
        public static string DistantMeasurement(float stx, float sty, float enx, float eny)
        {
            string sR;

            double indPR = 1;

            double length, dx;
            double dy;
            double pixels;

            dx = Math.Abs(enx - stx);
            dy = Math.Abs(eny - sty);
            pixels = Math.Sqrt((dx * dx + dy * dy));
            length = indPR * pixels;
            sR = ((int)length).ToString();
            return sR;
        }

        public static double ManualMeasure(float stx, float sty, float enx, float eny)
        {
            double indPR;
            measureUnitMm = CommonUtilsLib.CommonClass.MeasureUnitMm;
            // With measureUnitPx at 0 the divisor below becomes 0, so the result is infinity, or
            // NaN when the two points coincide; the float cast also limits the result to single
            // precision.
            indPR = measureUnitPx;
            double dy, pixels, length, dx;
            dy = Math.Abs(eny - sty);
            dx = Math.Abs(enx - stx);
            pixels = Math.Sqrt((dx * dx + dy * dy));

            // This is pixels × MeasureUnitMm × 1000 / measureUnitPx: the reference line of
            // measureUnitPx pixels measures MeasureUnitMm mm. For example, 100 px with a 200 px
            // reference of 2 mm gives 1000. A MeasureUnitMm of 0 makes the divisor infinite and
            // the result 0.
            length = (float)(pixels / (indPR / (measureUnitMm * 1000)));
            return length;
        }

        /// <summary>
        /// ManualMeasure's value is read as µm; with noUnit nonzero the raw number is returned as
        /// text with no unit.
        /// </summary>
        public static string fManualMeasurement(float stx, float sty, float enx, float eny, int noUnit)
        {
            string sR = "0";

            double measureVal = 0;

            measureVal = ManualMeasure(stx, sty, enx, eny);


            // Thresholds on the µm value: below 1000 stays µm, 1000 up to 10000 becomes mm, larger
            // becomes cm. For example 850 gives "850.00 µm", 1500 gives "1.50 mm" and 25000 gives
            // "2.50 cm"; F2 uses the current culture's decimal separator.
            if (noUnit == 0)
            {
                //빠른 계산시 실행결과...눈으로 저울질하며 정책을 축소시켜 잡는다.
                if ((measureVal / 1000) < 1)    //1.05mm 18.97mm 165.00
                {
                    sR = String.Format("{0:F2} µm", measureVal);
                }
                else if ((measureVal / 1000) >= 1 && (measureVal / 1000) < 10)
                {
                    sR = String.Format("{0:F2} mm", (measureVal / 1000));
                }
                else
                {
                    // A NaN value fails both earlier tests and lands here.
                    sR = String.Format("{0:F2} cm", (measureVal / 1000 / 10));
                }
            }
            else
            {
                sR = measureVal.ToString();
            }

            return sR;
        }

        /// <summary>
        /// Scales the pixel distance by a per-pixel size rulerVal; fAutoMeasurement formats the
        /// result with the same µm, mm and cm thresholds as the manual path.
        /// </summary>
        public static double AutoMeasure(float stx, float sty, float enx, float eny)
        {
            double osrVal = 0;
            double rulerVal = 0;

            int curScopeMode = 0;
            int curLensFocus = 0;
            int curLensGroup = 0;
            int curLensDriver = 0;

            float curOLEDScopDist = 0;

            curScopeMode = MeasureView.deviceStat.scopeMode;
            curLensFocus = MeasureView.deviceStat.lensFocus;
            curLensGroup = MeasureView.deviceStat.lensGroup;
            curLensDriver = MeasureView.deviceStat.lensDriver;
            curOLEDScopDist = MeasureView.deviceStat.pixDist;

            // In G_SCOPE_X250_M_MODE a positive pixDist is used directly as the size of one pixel;
            // with pixDist at 0 or below, that mode falls back to the focus table like every other
            // mode.
            if ((curScopeMode == CommonUtilsLib.CommonClass.G_SCOPE_X250_M_MODE) && (curOLEDScopDist > 0))
            {
                //20.06.25 : IS(is oled 카메라는 광학식..)
                rulerVal = curOLEDScopDist;
            }
            else
            {
                osrVal = CommonUtilsLib.CommonClass.FocusToRuler(curLensDriver, curLensGroup, curScopeMode, curLensFocus);

                // A non-positive table value ends the measure with 0, which fAutoMeasurement
                // formats as "0.00 µm" rather than "N/A".
                if (osrVal <= 0) return 0.0;

                // Dividing the table value by 8 gives the per-pixel size: a value of 40 gives 5,
                // so a 100-pixel line measures 500 and is shown as "500.00 µm".
                rulerVal = osrVal / 8;
            }
            double length, dx;
            double dy;
            double pixels;

            dx = Math.Abs(enx - stx);
            dy = Math.Abs(eny - sty);
            pixels = Math.Sqrt((dx * dx + dy * dy));
            length = (rulerVal * pixels);

            return length;
        }

        public static string fAutoMeasurement(float stx, float sty, float enx, float eny, int noUnit)
        {
            string sR = "0";

            double measureVal = 0;
            int curScopeMode = 0;
            int curLensFocus = 0;
            int curLensGroup = 0;
            int curLensDriver = 0;
            bool bOutRange = false;

            curScopeMode = MeasureView.deviceStat.scopeMode;
            curLensFocus = MeasureView.deviceStat.lensFocus;
            curLensGroup = MeasureView.deviceStat.lensGroup;
            curLensDriver = MeasureView.deviceStat.lensDriver;

            // The range check runs first; when it fails the result is "N/A" and AutoMeasure is
            // skipped. This method reads deviceStat here, and AutoMeasure reads it again on its
            // own.
            if (CommonUtilsLib.CommonClass.RulerCheckRange(curScopeMode, curLensDriver, curLensFocus) == false)
            {
                //20.07.12 : out of range
                bOutRange = true;
                sR = "N/A";
            }

            if (!bOutRange)
            {
                measureVal = AutoMeasure(stx, sty, enx, eny);

                if (noUnit == 0)
                {
                    //빠른 계산시 실행결과...눈으로 저울질하며 정책을 축소시켜 잡는다.
                    if ((measureVal / 1000) < 1)    //1.05mm 18.97mm 165.00
                    {
                        sR = String.Format("{0:F2} µm", measureVal);
                    }
                    else if ((measureVal / 1000) >= 1 && (measureVal / 1000) < 10)
                    {
                        sR = String.Format("{0:F2} mm", (measureVal / 1000));
                    }
                    else
                    {
                        sR = String.Format("{0:F2} cm", (measureVal / 1000 / 10));
                    }
                }
                else
                {
                    sR = measureVal.ToString();
                }
            }

            // Runs on both paths whenever a handler is attached, passing 1 when out of range and 0
            // otherwise, so the listener also hears when the setting comes back into range.
            if (Controller.MainController.Instance.OnSetRangeOut != null)
            {
                Controller.MainController.Instance.OnSetRangeOut(bOutRange ? 1 : 0, 0); 
            }

            return sR;
        }
    }

}
