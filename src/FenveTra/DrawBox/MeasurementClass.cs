/*
 * Turns a line drawn between two screen points into a length string for display. Both public
 * methods map the point difference from a 1280×720 coordinate space onto the size in G_RONI_WIDTH
 * and G_RONI_HEIGHT and take its Euclidean length in the shared static fields. fManualMeasurement
 * scales that length by a fixed 12.5 factor and, for id 0, by a ratio built from the MM and PX
 * settings. fAutoMeasurement instead uses a per-pixel value interpolated from the ruler tables by
 * zoom mode and focus point, after fAraayReturn has loaded the table for the current type code.
 * Results come back as unit-formatted text, a raw number or "N/A", and fAutoMeasurement also sets
 * CommonClass.bTitle.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Imaging;
using System.Timers;

namespace FenveTra.DrawBox
{
    public static class MeasurementClass
    {
        /// <summary>
        /// Scratch values shared by both measurement methods; each call overwrites them, so they
        /// only hold the last measurement's numbers.
        /// </summary>
        private static double length;
        private static double abs_x;
        private static double abs_y;

        
        /// <summary>
        /// id 0 takes the calibrated path and any other id the plain integer path; on the
        /// calibrated path id_1 0 gives formatted text, 1 the raw float, and any other value leaves
        /// "0".
        /// </summary>
        public static string fManualMeasurement(float stx, float enx, float sty, float eny, int id, int id_1)
        {
            string ret = "";
            string str_target = "0";
            double target_min_length = 0;


            if (id == 0)
            {//μ

                // The raw MM text is kept in strCorrection_Lenth and parsed further down. Absent
                // settings default to MM 1 and PX 1000, a ratio of 1, so an uncalibrated line
                // counts 12.5 per pixel as with any other id.
                strCorrection_Lenth = CommonClass.Read("Setting", "MM", "1");
                // float.Parse with the invariant culture throws if the stored PX text is not a
                // number, and the MM text parsed below is handled the same way.
                float cameraPXResolutionValue = float.Parse(CommonClass.Read("Setting", "PX", "1000"), CultureInfo.InvariantCulture.NumberFormat);

                target_min_length = 12.5; //μM
                abs_x = Math.Abs(enx - stx);
                abs_y = Math.Abs(eny - sty);

                // With the size fields at 1280 and 720 this mapping is a factor of 1. Example:
                // points (0,0) and (60,80) give length 100.
                abs_x = abs_x / 1280 * G_RONI_WIDTH;
                abs_y = abs_y / 720 * G_RONI_HEIGHT;

                length = Math.Sqrt(abs_x * abs_x + abs_y * abs_y);


                float uncalibrated = (float)(target_min_length * length);
                float strCorrection_LenthValue = float.Parse(strCorrection_Lenth, CultureInfo.InvariantCulture.NumberFormat);
                // Example: with PX = 1000 and MM = 1, calibrationRatio = 1000 / (1 * 1000) = 1. A 100
                // px line then gives uncalibrated = 1250 and Compensation = 1250, shown as "1.25 mm".
                float calibrationRatio = cameraPXResolutionValue / (strCorrection_LenthValue * 1000);
                // An MM setting of 0 makes calibrationRatio infinite for a positive PX, so
                // Compensation becomes 0 and the text reads "0.00 µm".
                float Compensation = uncalibrated / calibrationRatio;

                if (id_1 == 0)
                {
                    // Compensation is in µm: below 1000 stays µm, 1000 up to below 10000 is
                    // divided by 1000 for mm, and 10000 or more by 10000 for cm. Example: 25000
                    // gives "2.50 cm".
                    if (Compensation / 1000 < 1)
                        str_target = string.Format("{0:F2} µm", Compensation);
                    else
                    {
                        if (Compensation / 1000 >= 1 && Compensation / 1000 < 10)
                            str_target = string.Format("{0:F2} mm", Compensation / 1000);
                        else
                            str_target = string.Format("{0:F2} cm", Compensation / 1000 / 10);
                    }
                }
                else if (id_1 == 1)
                    str_target = Compensation.ToString();

                ret = str_target;

            }
            else
            { //mm
                target_min_length = 12.5; //μM
                abs_x = Math.Abs(enx - stx);
                abs_y = Math.Abs(eny - sty);

                abs_x = abs_x / 1280 * G_RONI_WIDTH;
                abs_y = abs_y / 720 * G_RONI_HEIGHT;


                length = Math.Sqrt(abs_x * abs_x + abs_y * abs_y);

                // This path ignores the calibration settings and truncates toward zero: a 100 px
                // line gives "1250", and 0.3 px gives "3" from 3.75.
                ret = ((int)(target_min_length * length)).ToString();
            }

            return ret;
        }

        /// <summary>
        /// id 0 returns unit-formatted text and id 1 the raw product; any other id returns "0" but
        /// still runs the N/A checks.
        /// </summary>
        public static string fAutoMeasurement(float stx, float enx, float sty, float eny, int id)
        {
            int i = 1;
            double Ruler_PerPixel_Value = 0;
            double weight_x = 0;
            double weight_y = 0;
            int dIndex = 0;
            int dR = 0;
            // Reloads RULERS_VALUE on every call, so a change to CommonClass.strTypeValue takes
            // effect on the next measurement.
            fAraayReturn();

            // i is the table row for the zoom mode: X40 and its E and EYE_E variants use row 0,
            // X250 and X250_M row 1, X180 row 2, X100 and X100_E row 3; an unmatched zoom keeps
            // row 1.
            if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_MODE) i = 0;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X250_MODE) i = 1;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X180_MODE) i = 2;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X100_MODE) i = 3;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_E_MODE) i = 0;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_EYE_E_MODE) i = 0;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X250_M_MODE) i = 1;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X100_E_MODE) i = 3;
            dIndex = 0;

            // Finds the first focus entry that dPointValue reaches and keeps the distance past it
            // in dR. The loop stops before the last index, so with no earlier match dIndex ends at
            // the last index with dR still 0.
            for (; dIndex < FOCUS_VALUE.Length - 1; dIndex++)
            {
                if (CommonClass.dPointValue >= FOCUS_VALUE[dIndex])
                {
                    dR = CommonClass.dPointValue - FOCUS_VALUE[dIndex];
                    break;
                }
            }

            switch (dIndex)
            {
                case 0:
                    // The first column is used as is, whatever dR is.
                    Ruler_PerPixel_Value = RULERS_VALUE[i, dIndex];
                    break;
                // Steps from column 1 toward column 0 by a fifth of their difference per unit of
                // dR. Example: values 50 and 40 with dR 2 give 50 - 2 * (10 / 5) = 46.
                case 1:
                    //C2  - (C2  - D2 )/5 * A9                       
                    Ruler_PerPixel_Value = RULERS_VALUE[i, dIndex] - dR * ((RULERS_VALUE[i, dIndex] - RULERS_VALUE[i, dIndex - 1]) / 5);
                    break;
                // Later columns step by a tenth of the difference to the previous column per unit
                // of dR, so 50 and 40 with dR 3 give 47.
                default:
                    //C2  - (C2  - C3 )/10 * A9                       
                    Ruler_PerPixel_Value = RULERS_VALUE[i, dIndex] - dR * ((RULERS_VALUE[i, dIndex] - RULERS_VALUE[i, dIndex - 1]) / 10);
                    break;
            }

            // The per-pixel size is one eightieth of the table value: 80 gives 1.0, so a 100 px
            // line gives weight_y 100 and "100.00 µm".
            weight_x = (Ruler_PerPixel_Value / 8.0) * 0.100000;

            abs_x = Math.Abs(enx - stx);
            abs_y = Math.Abs(eny - sty);

            abs_x = abs_x / 1280 * G_RONI_WIDTH;
            abs_y = abs_y / 720 * G_RONI_HEIGHT;

            length = Math.Sqrt(abs_x * abs_x + abs_y * abs_y);

            weight_y = length * weight_x;
            string str_target = "0";
            // A zero or negative per-pixel value skips formatting and the N/A checks, returning
            // "0" and leaving CommonClass.bTitle as it was.
            if (weight_x > 0)
            {
                if (id == 0)
                {
                    // Same unit thresholds as the manual path, with weight_y in µm.
                    if (weight_y / 1000 < 1)
                        str_target = string.Format("{0:F2} µm", weight_y);
                    else
                    {
                        if (weight_y / 1000 >= 1 && weight_y / 1000 < 10)
                            str_target = string.Format("{0:F2} mm", weight_y / 1000);
                        else
                            str_target = string.Format("{0:F2} cm", weight_y / 1000 / 10);
                    }
                }
                else if (id == 1)
                    str_target = (length * weight_x).ToString();

                //배율 기준 cm,mm 을 넘으면 N/A 표시
                if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_MODE && (CommonClass.dPointValue < 75 && CommonClass.dPointValue > 0))
                {
                    // X40 gives N/A for points 1 to 74 and 196 to 255, X100 for 196 to 255 and 1
                    // to 24, X180 and X250 for any point up to 14 including 0; only these base
                    // modes are checked, and each match sets bTitle.
                    CommonClass.bTitle = true;
                    str_target = "N/A";
                }
                else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_MODE && (CommonClass.dPointValue <= 255 && CommonClass.dPointValue >= 196))
                {
                    CommonClass.bTitle = true;
                    str_target = "N/A";
                }
                else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X100_MODE && (CommonClass.dPointValue <= 255 && CommonClass.dPointValue >= 196))
                {
                    CommonClass.bTitle = true;
                    str_target = "N/A";
                }
                else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X100_MODE && (CommonClass.dPointValue <= 24 && CommonClass.dPointValue > 0))
                {
                    CommonClass.bTitle = true;
                    str_target = "N/A";
                }
                else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X180_MODE && CommonClass.dPointValue <= 14)
                {
                    CommonClass.bTitle = true;
                    str_target = "N/A";
                }
                else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X250_MODE && CommonClass.dPointValue <= 14)
                {
                    CommonClass.bTitle = true;
                    str_target = "N/A";
                }
                else
                {
                    // A result that passes the checks clears a flag left by an earlier N/A result.
                    CommonClass.bTitle = false;
                }
            }

            return str_target;
        }

        /// <summary>
        /// Copies rows 0 to 3 and columns 0 to 26 of the table picked by CommonClass.strTypeValue
        /// into RULERS_VALUE. Codes "13" to "19" copy their tables divided by 10, while "-1" and
        /// any unlisted code fall back to table 1. Cells outside that range are never written and
        /// stay 0.
        /// </summary>
        private static void fAraayReturn()
        {
            for (int sR = 0; sR < 4; sR++)
            {
                for (int dR = 0; dR < 27; dR++)
                {
                    if (CommonClass.strTypeValue == "01") RULERS_VALUE[sR, dR] = RULERS_VALUE_1[sR, dR];
                    else if (CommonClass.strTypeValue == "02") RULERS_VALUE[sR, dR] = RULERS_VALUE_2[sR, dR];
                    else if (CommonClass.strTypeValue == "03") RULERS_VALUE[sR, dR] = RULERS_VALUE_3[sR, dR];
                    else if (CommonClass.strTypeValue == "04") RULERS_VALUE[sR, dR] = RULERS_VALUE_4[sR, dR];
                    else if (CommonClass.strTypeValue == "05") RULERS_VALUE[sR, dR] = RULERS_VALUE_5[sR, dR];
                    else if (CommonClass.strTypeValue == "06") RULERS_VALUE[sR, dR] = RULERS_VALUE_6[sR, dR];
                    else if (CommonClass.strTypeValue == "07") RULERS_VALUE[sR, dR] = RULERS_VALUE_7[sR, dR];
                    else if (CommonClass.strTypeValue == "08") RULERS_VALUE[sR, dR] = RULERS_VALUE_8[sR, dR];
                    else if (CommonClass.strTypeValue == "09") RULERS_VALUE[sR, dR] = RULERS_VALUE_9[sR, dR];
                    else if (CommonClass.strTypeValue == "0A") RULERS_VALUE[sR, dR] = RULERS_VALUE_10[sR, dR];
                    else if (CommonClass.strTypeValue == "0B") RULERS_VALUE[sR, dR] = RULERS_VALUE_11[sR, dR];
                    else if (CommonClass.strTypeValue == "0C") RULERS_VALUE[sR, dR] = RULERS_VALUE_12[sR, dR];
                    else if (CommonClass.strTypeValue == "0D") RULERS_VALUE[sR, dR] = RULERS_VALUE_13[sR, dR];
                    else if (CommonClass.strTypeValue == "0E") RULERS_VALUE[sR, dR] = RULERS_VALUE_14[sR, dR];
                    else if (CommonClass.strTypeValue == "0F") RULERS_VALUE[sR, dR] = RULERS_VALUE_15[sR, dR];
                    else if (CommonClass.strTypeValue == "10") RULERS_VALUE[sR, dR] = RULERS_VALUE_16[sR, dR];
                    else if (CommonClass.strTypeValue == "11") RULERS_VALUE[sR, dR] = RULERS_VALUE_17[sR, dR];
                    else if (CommonClass.strTypeValue == "12") RULERS_VALUE[sR, dR] = RULERS_VALUE_18[sR, dR];
                    else if (CommonClass.strTypeValue == "13") RULERS_VALUE[sR, dR] = RULERS_VALUE_19[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "14") RULERS_VALUE[sR, dR] = RULERS_VALUE_20[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "15") RULERS_VALUE[sR, dR] = RULERS_VALUE_21[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "16") RULERS_VALUE[sR, dR] = RULERS_VALUE_22[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "17") RULERS_VALUE[sR, dR] = RULERS_VALUE_23[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "18") RULERS_VALUE[sR, dR] = RULERS_VALUE_24[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "19") RULERS_VALUE[sR, dR] = RULERS_VALUE_25[sR, dR] / 10;
                    else if (CommonClass.strTypeValue == "-1") RULERS_VALUE[sR, dR] = RULERS_VALUE_1[sR, dR];
                    else RULERS_VALUE[sR, dR] = RULERS_VALUE_1[sR, dR];
                }
            }
        }

        // RULERS_VALUE_1..25 and FOCUS_VALUE are the tables of SybeVia.RulerTable (CommonUtilsLib).
        private static double[,] RULERS_VALUE = new double[5, 28];


        /// <summary>
        /// Target width and height the drawn coordinates are mapped onto in both measurement
        /// methods.
        /// </summary>
        private static double G_RONI_WIDTH = 1280;
        private static double G_RONI_HEIGHT = 720;


        public static bool[] bCMDe = new bool[2];
        /// <summary>
        /// Holds the raw MM setting text from the last id 0 manual measurement; being public, other
        /// code can read it after the call.
        /// </summary>
        public static string strCorrection_Lenth = "";
    }
}
