using System;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Imaging;
using System.Timers;

namespace FenveTra.DrawBox
{
    /// <summary>
    /// Converts a line drawn on the 1280x720 preview into a length. Manual mode uses the stored
    /// MM/PX calibration, and auto mode uses per-type tables chosen by zoom mode and focus reading.
    /// </summary>
    public static class MeasurementClass
    {
        /// <summary>
        /// These three fields are shared by both methods and overwritten on every call, so they
        /// only hold the most recent measurement.
        /// </summary>
        private static double length;
        private static double abs_x;
        private static double abs_y;

        
        /// <summary>
        /// When id is 0 the stored calibration is used; any other id gives an uncalibrated integer.
        /// id_1 only matters when id is 0: 0 gives unit-formatted text, 1 gives the raw micrometre
        /// number, and any other value gives "0".
        /// </summary>
        public static string fManualMeasurement(float stx, float enx, float sty, float eny, int id, int id_1)
        {
            string ret = "";
            string str_target = "0";
            double target_min_length = 0;


            if (id == 0)
            {//μ

                // The raw MM text is kept in strCorrection_Lenth and parsed further down. Both
                // settings default to "0" when absent.
                strCorrection_Lenth = CommonClass.Read("Setting", "MM", "0");
                // float.Parse with InvariantCulture needs '.' as the decimal separator in the
                // stored text, whatever the machine's culture is.
                float cameraPXResolutionValue = float.Parse(CommonClass.Read("Setting", "PX", "0"), CultureInfo.InvariantCulture.NumberFormat);

                // Every pixel of line length counts as 12.5 before the calibration ratio is
                // applied.
                target_min_length = 12.5; //μM
                abs_x = Math.Abs(enx - stx);
                abs_y = Math.Abs(eny - sty);

                // This rescales from the 1280x720 preview to the G_RONI size. Both sizes are
                // currently 1280x720, so the factor is 1 and a 30x40 pixel drag stays 30x40,
                // giving length 50.
                abs_x = abs_x / 1280 * G_RONI_WIDTH;
                abs_y = abs_y / 720 * G_RONI_HEIGHT;

                length = Math.Sqrt(abs_x * abs_x + abs_y * abs_y);


                float iResult5 = (float)(target_min_length * length);
                float strCorrection_LenthValue = float.Parse(strCorrection_Lenth, CultureInfo.InvariantCulture.NumberFormat);
                // Example: with PX = 1000 and MM = 1, floatValue = 1000 / (1 * 1000) = 1. A 100 px
                // line then gives iResult5 = 1250 and Compensation = 1250, shown as "1.25 mm".
                float floatValue = (float)(cameraPXResolutionValue / (strCorrection_LenthValue * 1000));
                float Compensation = iResult5 / floatValue;

                if (id_1 == 0)
                {
                    // Compensation is in micrometres. Below 1000 it is shown in µm, from 1000 up
                    // to 10000 in mm (divided by 1000), and from 10000 up in cm (divided by
                    // 10000), so 25000 becomes "2.50 cm".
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

                // The cast truncates toward zero. A length of 10.1 gives 126.25, returned as
                // "126".
                ret = ((int)(target_min_length * length)).ToString();
            }

            return ret;
        }

        /// <summary>
        /// Reads the current zoom mode, focus reading and model type from CommonClass and turns the
        /// line's pixel length into a scaled length using the selected ruler table. id 0 gives
        /// unit-formatted text, 1 gives the raw number, and any other value gives "0".
        /// CommonClass.bTitle is set only when the table value is positive.
        /// </summary>
        public static string fAutoMeasurement(float stx, float enx, float sty, float eny, int id)
        {
            int i = 1;
            double Ruler_PerPixel_Value = 0;
            double weight_x = 0;
            double weight_y = 0;
            int dIndex = 0;
            int dR = 0;
            // This must run before the lookup below, because RULERS_VALUE is refilled from the
            // current strTypeValue on every call.
            fAraayReturn();

            // Each table row belongs to one magnification: 0 for the X40 variants, 1 for X250, 2
            // for X180 and 3 for X100. Because i starts at 1, a zoom value matching none of these
            // uses the X250 row.
            if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_MODE) i = 0;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X250_MODE) i = 1;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X180_MODE) i = 2;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X100_MODE) i = 3;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_E_MODE) i = 0;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X40_EYE_E_MODE) i = 0;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X250_M_MODE) i = 1;
            else if (CommonClass.dZoomValue == CommonClass.G_SCOPE_X100_E_MODE) i = 3;
            dIndex = 0;

            // FOCUS_VALUE is descending, so this finds the first bracket whose lower bound is at
            // or below the reading, and dR is the offset above that bound. The loop stops before
            // the last entry, so readings below 5 end with dIndex 26 and dR 0.
            for (; dIndex < FOCUS_VALUE.Length - 1; dIndex++)
            {
                if (CommonClass.dPointValue >= FOCUS_VALUE[dIndex])
                {
                    dR = CommonClass.dPointValue - FOCUS_VALUE[dIndex];
                    break;
                }
            }

            // For index 0 the column 0 value is used as is. For the other indexes the value moves
            // from column dIndex toward column dIndex - 1 by dR steps, using fifths for index 1
            // and tenths elsewhere.
            switch (dIndex)
            {
                case 0:
                    Ruler_PerPixel_Value = RULERS_VALUE[i, dIndex];
                    break;
                case 1:
                    //C2  - (C2  - D2 )/5 * A9                       
                    Ruler_PerPixel_Value = RULERS_VALUE[i, dIndex] - dR * ((RULERS_VALUE[i, dIndex] - RULERS_VALUE[i, dIndex - 1]) / 5);
                    break;
                // Example: a reading of 200 gives dIndex 6 (bound 195) and dR 5. With type 01 row
                // 0, 667 - 5 * (667 - 625) / 10 = 646.
                default:
                    //C2  - (C2  - C3 )/10 * A9                       
                    Ruler_PerPixel_Value = RULERS_VALUE[i, dIndex] - dR * ((RULERS_VALUE[i, dIndex] - RULERS_VALUE[i, dIndex - 1]) / 10);
                    break;
            }

            // This equals Ruler_PerPixel_Value / 80, so 646 becomes 8.075 per pixel, and a 100 px
            // line gives weight_y = 807.5, shown as "807.50 µm".
            weight_x = (Ruler_PerPixel_Value / 8.0) * 0.100000;

            abs_x = Math.Abs(enx - stx);
            abs_y = Math.Abs(eny - sty);

            abs_x = abs_x / 1280 * G_RONI_WIDTH;
            abs_y = abs_y / 720 * G_RONI_HEIGHT;

            length = Math.Sqrt(abs_x * abs_x + abs_y * abs_y);

            weight_y = length * weight_x;
            string str_target = "0";
            // A zero or negative table value skips all formatting and the N/A checks. The result
            // stays "0" and bTitle keeps its previous value. This happens, for example, in the
            // trailing zero columns of tables that have only 21 filled entries.
            if (weight_x > 0)
            {
                // Formatting is done first, and the checks below may then replace the text with
                // "N/A" for both id 0 and id 1. Only the plain X40 and X100 modes are checked, not
                // their E, EYE_E or M variants. X40 is N/A for readings 1-74 or 196-255, X100 for
                // 1-24 or 196-255, and X180 and X250 for readings up to 14.
                if (id == 0)
                {
                    // The same µm/mm/cm thresholds apply as in manual mode: below 1000, below
                    // 10000, and from 10000 up.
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
                    // bTitle is cleared only on this path. It stays true when a previous call had
                    // set it and this call skips the block because weight_x is not positive.
                    CommonClass.bTitle = false;
                }
            }

            return str_target;
        }

        /// <summary>
        /// Copies the table for CommonClass.strTypeValue into RULERS_VALUE. Only rows 0-3 and
        /// columns 0-26 are written; the extra row and column keep their initial zeros.
        /// </summary>
        private static void fAraayReturn()
        {
            for (int sR = 0; sR < 4; sR++)
            {
                for (int dR = 0; dR < 27; dR++)
                {
                    // Types "13" to "19" keep their tables ten times larger, so they are divided
                    // by 10 on copy. "-1" and any unlisted type fall back to the type 01 table.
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

        /// <summary>
        /// Each table has 4 rows, one per magnification as chosen in fAutoMeasurement, and 27
        /// columns, one per FOCUS_VALUE entry. Some types fill only the first 21 columns and pad
        /// the rest with zeros.
        /// </summary>
        private static double[,] RULERS_VALUE_1 = new double[,] { { 476, 500, 526, 526, 526, 625, 667, 769, 833, 909, 1053, 1488, 1666, 2800, 3600, 5000, 10000, 20000, 50000, 80000, 100000 ,0,0,0,0,0,0}, { 80, 82, 84, 87, 90, 93, 97, 101, 104, 105, 106, 108, 112, 116, 118, 122, 125, 130, 134, 134, 136,0,0,0,0,0,0 }, { 110, 114, 118, 122, 126, 129, 134, 139, 140, 141, 145, 149, 156, 161, 173, 179, 185, 193, 200, 200, 200,0,0,0,0,0,0 }, { 182, 182, 189, 196, 204, 213, 222, 233, 238, 250, 263,270,286,303,313,333,345,370,400,405,415,0,0,0,0,0,0 } };
        private static double[,] RULERS_VALUE_2 = new double[,] { { 500,504,508,518,528,538,548,558,570,600,650,730,830,930,1030,1160,1290,1530,1800,2400,3200,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,105,109,113,116,118,120,122,124,126,128,130,132,134,135},{92,96,100,104,106,110,114,118,122,126,130,134,138,142,148,153,159,165,171,177,181,187,199,206,210,214,216},{194,195,196,197,198,199,200,204,208,212,217,222,232,244,256,268,278,286,296,306,316,328,346,365,394,425,435} };
        private static double[,] RULERS_VALUE_3 = new double[,] { { 455,488,488,500,500,513,526,541,556,588,625,690,769,833,1089,1190,1290,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,103,104,105,106,109,112,115,118,120,125,128,131,134,135},{92,96,100,104,106,110,114,118,122,126,132,133,135,141,143,149,152,156,161,167,172,179,182,189,204,208,211},{187,188,189,190,191,192,192,196,200,208,217,227,233,241,250,263,278,286,303,313,323,345,357,385,400,425,430} };
        private static double[,] RULERS_VALUE_4 = new double[,] { { 465,465,465,476,476,488,513,541,588,625,645,714,769,870,1089,1190,1290,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,108,108,112,115,118,120,123,128,132,131,134,135},{92,96,100,104,106,110,114,118,122,126,132,135,138,143,147,152,156,160,165,171,177,183,189,195,204,208,211},{ 187,188,189,190,191,192,196,201,206,215,222,230,238,250,258,270,286,294,313,325,339,357,377,392,400,425,430} };
        private static double[,] RULERS_VALUE_5 = new double[,] {{ 476,488,488,488,506,513,544,588,625,689,714,808,931,1026,1089,1190,1290,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,108,109,111,115,116,120,124,127,133,133,134,135},{92,96,100,104,106,110,114,118,122,126,132,135,139,143,147,152,156,161,167,172,175,182,189,192,204,208,211},{ 187,188,189,190,191,192,196,204,208,217,227,233,244,254,266,278,286,294,313,331,348,367,383,385,400,425,430} };
        private static double[,] RULERS_VALUE_6 = new double[,] { { 465,488,488,513,513,541,571,606,690,741,800,870,952,1050,1170,1190,1290,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,108,113,117,120,123,125,127,131,133,134,134,135},{92,96,100,104,106,110,114,118,122,126,134,143,148,151,156,161,165,170,175,180,185,187,195,202,204,208,211},{187,188,189,190,191,192,208,213,220,228,237,244,255,264,270,284,296,307,324,341,354,374,386,400,420,425,430} };
        private static double[,] RULERS_VALUE_7 = new double[,] { { 470,476,476,488,500,500,500,513,526,556,588,667,667,714,890,1060,1190,1430,1700,2300,3200,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,108,110,111,113,114,115,119,127,127,128,129,130},{92,96,100,104,106,110,114,118,122,126,132,135,137,137,138,141,147,153,156,165,167,174,180,185,204,208,211},{187,188,189,190,190,190,190,192,196,200,206,213,222,227,238,244,256,270,287,298,312,330,347,364,390,415,420} };
        private static double[,] RULERS_VALUE_8 = new double[,] { { 476,476,488,513,541,580,625,667,755,833,952,1488,1666,2800,3600,5000,10000,20000,50000,80000,100000,0,0,0,0,0,0},{80,82,84,87,90,93,97,101,104,105,106,106,109,113,116,119,123,127,132,134,136,0,0,0,0,0,0},{110,114,118,122,126,129,130,133,137,141,145,152,157,162,169,175,182,189,197,200,200,0,0,0,0,0,0},{182,182,188,191,195,204,213,221,230,241,253,267,282,292,308,325,348,364,388,405,415,0,0,0,0,0,0} };
        private static double[,] RULERS_VALUE_9 = new double[,] { { 476,500,526,543,588,606,690,769,870,952,1050,1488,1666,2800,3600,5000,10000,20000,50000,80000,100000,0,0,0,0,0,0},{80,82,84,87,90,93,97,101,104,105,106,108,111,115,118,122,126,130,135,135,136,0,0,0,0,0,0},{110,114,118,122,126,129,134,135,139,145,150,155,161,167,173,179,187,193,200,200,200,0,0,0,0,0,0},{182,188,193,197,205,212,221,232,242,255,267,282,297,313,326,348,367,370,400,405,415,0,0,0,0,0,0} };
        private static double[,] RULERS_VALUE_10 = new double[,] { { 476,541,548,606,635,690,741,833,909,1053,1250,1488,1666,2800,3600,5000,10000,20000,50000,80000,100000,0,0,0,0,0,0},{80,82,84,87,90,93,97,101,104,105,106,110,113,117,120,125,129,133,140,143,145,0,0,0,0,0,0},{110,114,118,122,126,129,134,136,141,145,150,156,163,169,175,183,190,198,208,210,215,0,0,0,0,0,0},{182,182,195,201,206,214,223,234,247,255,272,286,303,320,333,354,377,400,430,435,440,0,0,0,0,0,0} };
        private static double[,] RULERS_VALUE_11 = new double[,] { { 476,537,571,606,661,727,808,899,1067,1212,1379,1488,1666,2800,3600,5000,10000,20000,50000,80000,100000,0,0,0,0,0,0},{80,82,84,87,90,93,97,101,104,105,110,114,116,120,124,128,132,136,140,143,145,0,0,0,0,0,0},{110,114,118,122,126,129,138,139,146,150,156,162,168,174,181,188,196,204,211,215,220,0,0,0,0,0,0},{182,196,202,207,216,225,236,246,258,270,285,299,315,332,351,373,398,417,441,450,455,0,0,0,0,0,0} };
        private static double[,] RULERS_VALUE_12 = new double[,] { { 476,584,597,630,684,748,800,899,1017,1176,1429,1488,1666,2800,3600,5000,10000,20000,50000,80000,100000,0,0,0,0,0,0},{80,82,84,87,90,93,97,101,104,105,106,108,113,116,120,124,128,133,138,140,145,0,0,0,0,0,0},{110,114,118,122,126,129,134,137,142,147,152,159,164,169,177,183,190,193,200,200,200,0,0,0,0,0,0},{182,196,200,203,210,218,227,237,248,261,275,291,308,321,341,364,382,411,431,455,480,0,0,0,0,0,0} };
        private static double[,] RULERS_VALUE_13 = new double[,] { { 458,462,465,465,482,488,513,541,576,620,678,741,816,889,988,1000,1132,1277,1500,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,108,109,112,115,118,120,123,127,130,135,139,141},{92,96,100,104,106,110,114,118,122,126,132,134,138,142,146,151,156,161,166,170,176,182,187,193,202,208,211},{180,183,184,185,187,190,195,202,208,215,222,232,238,250,258,270,282,290,307,320,338,351,364,392,400,425,430} };
        private static double[,] RULERS_VALUE_14 = new double[,] { { 488,497,500,500,510,523,556,584,620,661,714,769,851,930,1000,1111,1250,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,109,110,114,117,120,123,126,130,133,138,143,150},{92,96,100,104,106,110,114,118,122,133,134,138,141,145,150,154,159,165,170,175,181,186,191,199,204,208,211},{188,192,193,195,196,199,204,209,215,225,231,242,252,260,274,284,294,308,320,338,354,369,383,385,400,425,430} };
        private static double[,] RULERS_VALUE_15 = new double[,] { { 488,508,508,521,529,552,585,617,676,730,800,870,952,1050,1176,1333,1300,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,110,112,115,118,122,125,128,131,134,139,143,147},{92,96,100,104,106,110,114,118,122,134,136,140,145,149,154,158,163,168,172,179,184,190,196,203,209,210,215},{187,191,193,193,197,200,207,211,221,228,237,246,255,266,276,289,300,313,327,342,356,377,383,385,400,425,430} };
        private static double[,] RULERS_VALUE_16 = new double[,] { { 488,519,523,544,559,588,625,667,714,777,869,920,1000,1154,1250,1290,1350,1430,1600,2300,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,112,114,117,120,123,126,129,133,136,140,143,146},{92,96,100,104,106,110,114,118,122,136,140,143,148,152,156,161,167,171,176,181,187,193,199,205,212,218,220},{187,195,197,197,201,206,213,219,227,234,245,254,264,273,287,296,310,327,339,352,370,386,395,400,405,425,430} };
        private static double[,] RULERS_VALUE_17 = new double[,] { { 475,481,481,485,490,500,503,518,532,565,599,658,704,775,847,952,1053,1176,1333,1538,3000,5400,7000,10000,10000,20000,30000},{70,72,74,76,78,80,82,84,87,90,93,97,101,104,106,107,108,110,111,114,117,120,124,128,131,140,145},{92,96,100,104,106,110,114,118,122,126,130,133,135,137,141,145,150,154,160,164,171,177,182,188,194,200,215},{187,188,189,189,190,192,194,196,200,205,212,218,227,237,244,258,267,279,290,307,321,340,355,372,389,400,415} };
        private static double[,] RULERS_VALUE_18 = new double[,] {{420,435,440,444,449,460,465,488,500,533,563,615,667,690,784,805,1000,1176,1333,1538,3000,5400,7000,10000,10000,20000,30000},{55,58,61,64,67,70,73,76,79,82,85,88,91,94,97,100,103,106,109,112,115,117,120,124,128,131,135},{92,96,100,104,106,110,114,118,122,124,126,129,130,135,138,142,146,149,155,160,166,170,175,181,188,205,215},{173,178,178,180,180,182,184,188,194,199,205,213,222,229,238,248,256,268,280,291,303,317,337,349,368,389,415} };
        private static double[,] RULERS_VALUE_19 = new double[,] { { 4580,4620,4650,4650,4820,4880,5102,5208,5362,5666,6024,6431,7018,7663,8511,9320,10417,11862,13550,23000,30000,54000,70000,100000,100000,200000,300000},{600,630,660,690,720,750,780,810,840,870,901,930,957,980,1010,1031,1064,1075,1099,1124,1149,1190,1220,1250,1299,1310,1340},{950,980,1010,1040,1070,1100,1130,1160,1190,1220,1250,1282,1316,1351,1389,1445,1488,1534,1582,1618,1681,1739,1786,1852,1923,1950,1980},{1800,1830,1840,1850,1870,1900,1944,1971,2002,2052,2121,2186,2286,2367,2461,2574,2671,2798,2921,3045,3181,3341,3516,3700,3883,4250,4300} };
        private static double[,] RULERS_VALUE_20 = new double[,] { { 4580,4620,4650,4650,4820,4880,5195,5305,5571,5917,6329,6826,7463,8230,9107,10101,11299,13055,15038,23000,30000,54000,70000,100000,100000,200000,300000},{600,630,660,690,720,750,780,810,840,870,901,935,962,985,1015,1042,1068,1087,1111,1139,1170,1205,1242,1274,1307,1330,1360},{960,990,1020,1050,1080,1110,1140,1170,1200,1232,1263,1295,1330,1368,1408,1449,1493,1538,1600,1639,1695,1754,1812,1862,1923,1950,1980},{1800,1830,1840,1850,1870,1900,1952,1979,2030,2081,2149,2230,2323,2413,2498,2609,2714,2830,2955,3110,3233,3397,3579,3731,3922,4250,4300} };
        private static double[,] RULERS_VALUE_21 = new double[,] { { 4580,4620,4650,4650,4820,4880,5631,5780,5952,6250,6614,7179,7794,8621,9615,10870,12346,14430,17094,23000,30000,54000,70000,100000,100000,200000,300000},{600,630,660,690,720,750,780,810,840,870,901,935,962,985,1012,1042,1064,1099,1121,1147,1176,1212,1248,1282,1316,1340,1370},{950,980,1220,1250,1280,1110,1140,1170,1200,1235,1266,1299,1333,1370,1408,1449,1499,1538,1608,1661,1709,1770,1835,1887,1961,1990,2020},{1800,1830,1840,1850,1870,1900,1996,2020,2041,2083,2151,2226,2319,2420,2513,2616,2737,2870,3000,3181,3300,3472,3676,3891,4132,4250,4300} };
        private static double[,] RULERS_VALUE_22 = new double[,] { { 4580,4620,4650,4650,4820,4880,5609,5737,5942,6325,6780,7391,8197,9025,10235,11628,13369,15873,19231,23000,30000,54000,70000,100000,100000,200000,300000},{590,620,650,680,710,740,770,800,830,860,893,926,952,977,1000,1031,1059,1099,1136,1174,1205,1235,1279,1312,1348,1370,1400},{920,960,1000,1040,1060,1100,1140,1180,1220,1250,1282,1316,1351,1389,1439,1488,1538,1587,1639,1695,1754,1818,1887,1949,2028,2050,2080},{1800,1830,1840,1850,1870,1900,2010,2035,2078,2126,2206,2287,2353,2486,2602,2723,2838,2990,3121,3275,3445,3623,3812,4005,4329,4340,4370} };
        private static double[,] RULERS_VALUE_23 = new double[,] { { 4580,4620,4650,4650,4820,4880,5596,5814,6219,6553,7143,7813,8666,9709,10870,12547,14706,17857,22075,23000,30000,54000,70000,100000,100000,200000,300000},{600,630,660,690,720,750,780,810,840,870,909,943,973,1000,1022,1055,1085,1121,1147,1176,1205,1247,1282,1316,1351,1380,1410},{1000,1030,1060,1090,1120,1150,1180,1210,1240,1274,1307,1342,1379,1418,1471,1515,1563,1613,1667,1718,1786,1835,1912,1980,2041,2070,2100},{1800,1830,1840,1850,1870,1900,2028,2058,2096,2158,2217,2319,2414,2511,2623,2753,2865,3003,3152,3300,3497,3676,3876,4115,4348,4500,4700} };
        private static double[,] RULERS_VALUE_24 = new double[,] { { 4580,4620,4650,4650,4820,4880,5858,6061,6439,6897,7519,8313,9259,10417,11655,13643,16207,19608,24390,27000,30000,54000,70000,100000,100000,200000,300000},{600,630,660,690,720,750,780,810,840,870,909,943,971,1000,1026,1053,1085,1134,1160,1198,1227,1266,1299,1333,1370,1400,1430},{1020,1050,1080,1110,1140,1170,1200,1230,1260,1294,1328,1364,1403,1449,1493,1538,1587,1634,1689,1739,1802,1852,1923,1980,2062,2090,2120},{1800,1830,1840,1850,1870,1900,2045,2078,2145,2216,2297,2374,2475,2589,2703,2807,2947,3096,3226,3401,3571,3755,3968,4214,4444,4700,4900} };
        private static double[,] RULERS_VALUE_25 = new double[,] { { 4580,4620,4650,4650,4820,4880,5917,6297,6803,7369,8150,8953,9940,11403,13021,15152,17857,21978,29412,29500,30000,54000,70000,100000,100000,200000,300000},{650,680,710,740,770,800,830,860,890,920,952,980,1010,1038,1070,1096,1136,1163,1198,1235,1263,1295,1330,1361,1418,1440,1470},{970,1100,1130,1150,1180,1210,1240,1270,1300,1332,1368,1406,1443,1488,1534,1585,1626,1681,1733,1802,1852,1923,1980,2041,2160,2190,2220},{1800,1830,1840,1850,1870,1900,2065,2122,2197,2292,2374,2473,2569,2680,2799,2922,3055,3200,3362,3521,3690,3883,4115,4310,4630,4800,5000} };
        private static double[,] RULERS_VALUE = new double[5, 28];

        /// <summary>
        /// There are 27 descending bounds, one per table column, spaced 10 apart except the last
        /// step from 5 to 0.
        /// </summary>
        private static int[] FOCUS_VALUE = new int[] { 255, 245, 235, 225, 215, 205, 195, 185, 175, 165, 155, 145, 135, 125, 115, 105, 95, 85, 75, 65, 55, 45, 35, 25, 15, 5, 0 };

        /// <summary>
        /// The measurement space is the same size as the 1280x720 preview, so the rescaling steps
        /// leave lengths unchanged.
        /// </summary>
        private static double G_RONI_WIDTH = 1280;
        private static double G_RONI_HEIGHT = 720;


        public static bool[] bCMDe = new bool[2];
        /// <summary>
        /// Holds the MM setting text from the most recent manual measurement with id 0, and stays
        /// "" until the first such call.
        /// </summary>
        public static string strCorrection_Lenth = "";
    }
}
