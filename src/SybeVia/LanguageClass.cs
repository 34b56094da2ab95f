/*
 * Holds every user-visible caption, label, tooltip and message text in static properties, and
 * fills them for one language at a time through LanguageSet. A caller picks the language by
 * number, and the forms then read these properties. Nothing here notifies the forms, so text
 * already on screen stays as it was until they read the properties again. Until LanguageSet has
 * run with 1 or 2, every property is null.
 */
using System;

namespace SybeVia
{
    /// <summary>
    /// label, button using language class
    /// </summary>
    public static class LanguageClass
    {
        // MainForm
        public static String MExitstring { get; set; }
        public static String MExitok { get; set; }
        /// <summary>
        /// Slot 0 is the caption of the image-effect group, and slots 1 to 9 name the individual
        /// adjustments. Both languages supply these 10 entries in the same order, so the same index
        /// gives the same item in either language.
        /// </summary>
        public static String[] MImageEffect { get; set; }
        public static String MMenuSize { get; set; }
        public static String MDeButton { get; set; }
        /// <summary>
        /// Caption of the Default button while Ctrl is held, when a click restores the camera's
        /// factory values instead of the user's saved effect.
        /// </summary>
        public static String MDeFactButton { get; set; }
        public static String MSaveButton { get; set; }
        public static String MInputsize { get; set; }
        public static String MMenuDelete { get; set; }
        public static String MMenuSaveAs { get; set; }
        public static String MDeleteok { get; set; }
        
        // VideoProp
        public static String VProperty { get; set; }
        /// <summary>
        /// Both languages fill 14 entries in the same order: three group captions, then eight field
        /// labels ending in a colon, then the captions of three dialog buttons.
        /// </summary>
        public static String[] VLabel { get; set; }

        // Tooltip
        public static String[] MTooltimLabel { get; set; }
        public static String MMenuDisCon { get; set; }

        // Temperature Form
        public static String TTemp { get; set; }
        public static String TTempDelete { get; set; }
        public static String TTempClose { get; set; }
        public static String TTempCurrentD { get; set; }
        public static String TTempSave { get; set; }
        public static String TTempSaveTTool { get; set; }
        public static String TTempSaveETool { get; set; }
        public static String TTempSaveMes { get; set; }
        /// <summary>
        /// TTempSaveT and TTempSaveE are the short captions for the text and Excel save choices.
        /// They pair with the TTempSaveTTool and TTempSaveETool tooltip texts above.
        /// </summary>
        public static String TTempSaveT { get; set; }
        public static String TTempSaveE { get; set; }
        public static String TTempSaveNo { get; set; }
        public static String TDeviceSelect { get; set; }
        public static String TDeviceSame { get; set; }
        public static String TFirstImage { get; set; }
        public static String TLastImage { get; set; }
        public static String TNoImage { get; set; }
        public static String TNoTemp { get; set; }

        /// <summary>
        /// Assigns every property for one language: 1 fills Korean text and 2 fills English text.
        /// Any other value assigns nothing, so each property keeps what it held before, which is
        /// null if no earlier call used 1 or 2. Each call creates new arrays, so an array reference
        /// taken before a language change still holds the old text.
        /// </summary>
        public static void LanguageSet(int iSet)
        {
            if (iSet == 1)
            {
                //MessageBox
                MExitstring = "종료 하시겠습니까?";
                MExitok = "종료확인";

                //MainForm
                MImageEffect = new string[] { "이미지 효과", "밝기(B)", "대비(C)", "색상(H)", "채도(S)", "선명도(P)", "감마(G)", "화이트 밸런스(W)", "후광보정(B)", "게인(G)" };
                MMenuSize = "메인 스크린";
                MDeButton = "기본값";
                MDeFactButton = "공장 기본값";
                MSaveButton = "저장";
                MInputsize = "영상 입력 크기";
                MMenuDelete = "삭제";
                MMenuSaveAs = "새로 저장";
                MDeleteok = "삭제 하시겠습니까?";

                //VideoProp
                VProperty = "속성";
                VLabel = new string[] { " 스트림 형식 ", " 비디오 형식 ", " 압축 ", "비디오 표준 :", "프레임 속도(R) :", "좌우 대칭(F) :", "색 공간/압축(C) :", "출력 크기(S) :", "I 프레임 간격(I) :", "P 프레임 간격(P) :", "품질(Q) :", "확인", "취소", "적용" };

                MMenuDisCon = "접속끊기";

                // Tooltip texts are matched by index to the main form's toolbar array, so both
                // languages must keep the same 16 entries in that order. Index 13 is the
                // temperature tooltip and index 15 is the program information one.
                MTooltimLabel = new string[] { "켑쳐", "레코드", "수동 측정", "자동 측정", "오토 포커스", "NEAR", "FAR", "하나의 프리뷰", "두개의 프리뷰", "네개의 프리뷰", "화면 전체", "눈금자", "회전", "온도", "LED On", "프로그램 정보" };

                //Temperature
                TTemp = "온도";
                TTempDelete = "전체 삭제";
                TTempClose = "닫기";
                TTempCurrentD = "장치";
                TTempSave = "저장";
                TTempSaveTTool = "온도 데이터를 텍스트 파일로 저장합니다.";
                TTempSaveETool = "온도 데이터를 엑셀 파일로 저장합니다.";
                TTempSaveMes = "저장되었습니다.";
                TTempSaveT = "텍스트";
                TTempSaveE = "엑셀";
                TTempSaveNo = "저장할 데이터가 없습니다.";
                TDeviceSelect = "장치를 선택하세요.";
                TDeviceSame = "동일한 PID로 두 대의 연결이 불가합니다.";
                TFirstImage = "첫번째 이미지입니다.";
                TLastImage = "마지막 이미지입니다.";
                TNoImage = "이미지가 없습니다.";
                TNoImage = "이미지가 없습니다.";
                TNoTemp = "온도 모드가 아닙니다.";

            }
            else if (iSet == 2)
            {
                //MessageBox
                MExitstring = "Would you like to exit?";
                MExitok = "Exit Ok";

                //MainForm
                MImageEffect = new string[] { "Image Effect", "Exposure(E)", "Contrast(C)", "HUE(H)", "Saturation(S)", "Sharpness(P)", "Gamma(G)", "White balance(W)", "Halocorrection(B)", "Gain(G)" };
                MMenuSize = "Main Screen";
                MDeButton = "Default";
                MDeFactButton = "Factory Default";
                MSaveButton = "Save";
                MInputsize = "Image Format";
                MMenuDelete = "Delete";
                MMenuSaveAs = "Save As";
                MDeleteok = "Would you like to delete?";

                //VideoProp
                VProperty = "Property";
                VLabel = new string[] { " Strem Type", "Video Type", "Compression", "Standard Video :", "Frame Speed(R) :", "Symmetry(F) :", "Color S/C(C) :", "Output Size(S) :", "I Frame interval(I) :", "P Frame interval(P) :", "Quality(Q) :", "Confirm", "Cancel", "Apply" };

                MMenuDisCon = "Disconnect";

                MTooltimLabel = new string[] { "Capture", "Record", "Manual Measurement", "Auto Measurement", "Auto Focus", "NEAR", "FAR", "One Preview", "Two Preview", "Four Preview", "Full Screen", "Ruler", "Rotation", "Temperature", "LED On", "About" };

                //Temperature
                TTemp = "Temperature";
                TTempDelete = "Remove All";
                TTempClose = "Close";
                TTempCurrentD = "Device";
                TTempSave = "Save";
                TTempSaveTTool = "Save the temperature data as a text file.";
                TTempSaveETool = "Save the temperature data as a excel file.";
                TTempSaveMes = "It was saved.";
                TTempSaveT = "Text";
                TTempSaveE = "Excel";
                TTempSaveNo = "There is no data to store.";
                TDeviceSelect = "Please select a device.";
                TDeviceSame = "The same PID cannot be connected.";
                TFirstImage = "This is the first image.";
                TLastImage = "This is the last image.";
                TNoImage = "There is no image.";
                TNoTemp = "Not in temperature mode.";
            }
            else if (iSet == 3)
            {
            }
        }
    }
}
