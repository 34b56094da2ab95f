/*
 * Holds the text labels for the measurement screens as static string arrays, grouped by use, and
 * fills all five at once for one language through LanguageSet. Callers must call LanguageSet
 * before reading any array, and a later call with the other language swaps every array for a new
 * one. The Language enum values equal the integers LanguageSet switches on, so a caller can pass
 * (int)Language.English to get 2.
 */
namespace SybeVia
{
    /// <summary>
    /// Every array is null until LanguageSet is called with 1 or 2.
    /// </summary>
    public static class MeasureLang
    {
        /// <summary>
        /// The setters are public, so code outside LanguageSet can replace an array; a replacement
        /// with fewer entries would make index lookups throw until LanguageSet runs again.
        /// </summary>
        public static string[] MToolLabel { get; set; }
        public static string[] MProLabel { get; set; }
        public static string[] MLabel { get; set; }
        public static string[] CLabel { get; set; }
        public static string[] MTitleToolLabel { get; set; }

        public enum Language
        {
            Korean = 1,
            English = 2
        }

        /// <summary>
        /// 1 selects Korean and 2 selects English. Any other value leaves the arrays as they were,
        /// which is null on the first call.
        /// </summary>
        public static void LanguageSet(int iSet)
        {

            // Each case builds new arrays instead of editing the old ones, so a caller that kept a
            // reference from an earlier call still sees the previous language's strings.
            switch (iSet)
            {
                case 1:
                    // Callers index these arrays by position. Both languages must keep the same
                    // order and length: MLabel 3, CLabel 5, MToolLabel 7, MProLabel 10,
                    // MTitleToolLabel 9.
                    MLabel = new string[] {
                        "자동 측정",    //0
                        "채널 이름",    //1
                        "화면 크기"     //2
                    };

                    CLabel = new string[]
                    {
                            "보정",          //0
                            "채널 이름",          //1
                            "수동 측정",     //2
                            "보정 길이", //3
                            "적용"   //4
                    };

                    // The comma after the last entry is allowed in a C# array initializer and adds
                    // no element, so this array still has 7 entries, indexes 0 to 6.
                    MToolLabel = new string[] {
                        "전체 선택",  // 0
                        "전체 해제",  // 1 
                        "삭제",  // 2
                        "전체 삭제", // 3
                        "실행 취소",  // 4
                        "다시 실행",  // 5
                        "속성 설정",  //6
                    };

                    // Index 9 is the last entry; the comma after it does not add an eleventh
                    // element.
                    MProLabel = new string[] {
                        "테두리 색",  // 0
                        "배경색",  // 1
                        "펜 두께",  // 2
                        "투명",  // 3
                        "속성",  // 4
                        "저장",  // 5 
                        "취소",  // 6
                        "글꼴",  // 7
                        "글꼴크기",  // 8
                        "글자색",  // 9
                    };

                    MTitleToolLabel = new string[]
                    {
                        "라인",   // 0
                        "원",   // 1 
                        "사각형",   // 2
                        "각도",   // 3
                        "텍스트",   // 4
                        "속성",   // 5
                        "켑쳐",   // 6
                        "오토 포커스",   // 7
                        "펜"    // 8
                    };
                    // All five arrays are assigned before this break, so after a valid call no
                    // array is left in the other language.
                    break;
                case 2:
                    // Must mirror the Korean arrays above entry for entry, because the same index
                    // selects the same label in either language.
                    MLabel = new string[] {
                        "Auto Measurement",    //0
                        "Channel Name",    //1
                        "Screen Size"     //2
                    };

                    CLabel = new string[]
                    {
                            "Calibration",          //0
                            "Channel Name",          //1
                            "Manual Measurement",     //2
                            "Calibration Length", //3
                            "Apply"   //4
                    };

                    MToolLabel = new string[] {
                        "All Select",  // 0
                        "All UnSelect",  // 1 
                        "Delete",  // 2
                        "All Delete", // 3
                        "Undo",  // 4
                        "Redo",  // 5
                        "Set Properties",  //6
                    };

                    MProLabel = new string[] {
                        "Border Color",  // 0
                        "Background Color",  // 1
                        "Pen Thickness",  // 2
                        "Transparent",  // 3
                        "Propertiy",  // 4
                        "Save",  // 5 
                        "Cancel",  // 6
                        "Font",  // 7
                        "Font Size",  // 8
                        "Font Color",  // 9
                    };

                    MTitleToolLabel = new string[]
                    {
                        "Line",   // 0
                        "Circle",   // 1 
                        "Rectangle",   // 2
                        "Angle",   // 3
                        "Text",   // 4
                        "Property",   // 5
                        "Capture",   // 6
                        "Auto Focus",   // 7
                        "Pen"    // 8
                    };
                    break;

                // A value such as 0 or 3 raises no error here, so the mistake only shows later,
                // when the first read of a still-null array throws a NullReferenceException.
                default:
                    break;
            }

        }
    }
}
