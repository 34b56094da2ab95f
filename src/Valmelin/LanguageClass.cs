/*
 * Holds the UI strings for one language. LanguageSet(1) fills them in Korean and LanguageSet(2) in
 * English.
 */
namespace Valmelin
{
    public static class LanguageClass
    {
        public static string[] RLabel { set; get; }
        public static string MMenuSaveAs { get; set; }

        /// <summary>
        /// Any other value leaves both properties as they were, which is null until a valid call.
        /// </summary>
        public static void LanguageSet(int iSet)
        {
            if (iSet == 1)
            {
                RLabel = new string[] { "녹화중...", "녹화종료", "시작", "종료", "닫기", "파일 지정", "채널 이름" };
                MMenuSaveAs = "새로 저장";
            }
            else if (iSet == 2)
            {
                RLabel = new string[] { "Recording...", "Record Stop", "Start", "Stop", "Close", "Save As", "Channel Name" };
                MMenuSaveAs = "Save As";
            }
        }
    }
}
