/*
 * Holds the interface label arrays as static properties, which LanguageSet fills in Korean for 1
 * and English for 2. Every property is null until LanguageSet runs, and any other argument leaves
 * the arrays unchanged. For each array, both languages have the same length and order: three
 * entries in MLabel, five in CLabel, seven in MToolLabel, ten in MProLabel and nine in
 * MTitleToolLabel. This means a given index names the same item in either language.
 */
namespace FenveTra
{
    public static class LanguageClass
    {
        public static string[] MToolLabel
        {
            get;
            set;
        }

        public static string[] MProLabel
        {
            get;
            set;
        }

        public static string[] MLabel
        {
            get;
            set;
        }

        public static string[] CLabel
        {
            get;
            set;
        }

        public static string[] MTitleToolLabel
        {
            get;
            set;
        }
        /// <summary>
        /// Assigns new arrays to all five properties, so references kept from an earlier call still
        /// hold the old language.
        /// </summary>
        public static void LanguageSet(int iSet)
        {
            switch (iSet)
            {
                case 1:
                {
                    MLabel = new string[] { "자동 측정", "채널 이름", "화면 크기" };
                    CLabel = new string[] { "보정", "채널 이름", "수동 측정", "보정 길이", "적용" };
                    MToolLabel = new string[] { "전체 선택", "전체 해제", "삭제", "전체 삭제", "실행 취소", "다시 실행", "속성 설정" };
                    MProLabel = new string[] { "테두리 색", "배경색", "펜 두께", "투명", "속성", "저장", "취소", "글꼴", "글꼴크기", "글자색" };
                    MTitleToolLabel = new string[]{ "라인", "원", "사각형", "각도", "텍스트", "속성", "켑쳐", "오토 포커스", "펜" };
                }
                    break;
                case 2:
                {
                    MLabel = new string[] { "Auto Measurement", "Channel Name", "Screen Size" };
                    CLabel = new string[] { "Calibration", "Channel Name", "Manual Measurement", "Calibration Length", "Apply" };
                    MToolLabel = new string[] { "All Select", "All UnSelect", "Delete", "All Delete", "Undo", "Redo", "Set Properties" };
                    MProLabel = new string[] { "Border Color", "Background Color", "Pen Thickness", "Transparent", "Propertie", "Save", "Cancel", "Font", "Font Size", "Font Color" };
                    MTitleToolLabel = new string[] { "Line", "Circle", "Rectangle", "Angle", "Text", "Property", "Capture", "Auto Focus", "Pen" };
                }
                    break;

            }
        }
    }
}
