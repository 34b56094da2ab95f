/*
 * Pins down CommonClass and CommonUtils behaviour: building a dated media file path and parsing it
 * back, round-tripping settings through Write and Read, turning focus values into ruler values
 * with range checks, and appending lines to the application log. The tests share config.ini and
 * the log file with the code under test, so they rely on running one at a time.
 */
using System;
using System.IO;
using CommonUtilsLib;
using Xunit;

namespace Valmelin.Tests
{
    public class CommonUtilsTests
    {
        [Fact]
        public void MediaNameBuildGivesTheDatedPathAndParseReadsItBack()
        {
            // The built name ends in this static extension, so it is set first to make the
            // expected ".png" suffix hold whatever another test left in it.
            CommonClass.DEF_IMAGE_EXT = ".png";
            var info = new MediaFileInfo(new DateTime(2026, 3, 9, 14, 5, 7), 0x20, 5, 120, CommonClass.G_SCOPE_X100_MODE, 12);
            string path = CommonClass.MediaNameBuild(CommonClass.MediaDirPath, CommonClass.IMAGEDIR_NAME, info);

            Assert.EndsWith(Path.Combine("Valmelin", "Image", "2026", "03", "09", "2026-03-09-14-05-07-133-120-4-12.png"),
                            path.Replace('\\', Path.DirectorySeparatorChar));
            var back = new MediaFileInfo();
            // Parsing returns 0 and fills every field, so the result compares equal to the value
            // the path was built from.
            Assert.Equal(0, CommonClass.MediaNameParse(path, ref back));
            Assert.Equal(info, back);

            var untouched = new MediaFileInfo();
            // A non-numeric part and a name with too few parts both return -1, and the ref
            // argument is left as it came in, which the check against a fresh value below
            // confirms.
            Assert.Equal(-1, CommonClass.MediaNameParse("2026-03-09-14-xx-07.png", ref untouched));
            Assert.Equal(-1, CommonClass.MediaNameParse("2026-03-09-14.png", ref untouched));
            Assert.Equal(new MediaFileInfo(), untouched);
        }

        [Fact]
        public void SettingsRoundTripThroughConfigIni()
        {
            CommonUtils.Write("Test", "Text", "Thirty");
            CommonUtils.Write("Test", "Flag", true);
            CommonUtils.Write("Test", "Number", 7);

            // Text comes back lower-cased: "Thirty" is written and "thirty" is read.
            Assert.Equal("thirty", CommonUtils.Read("Test", "Text", "0"));
            Assert.True(CommonUtils.Read("Test", "Flag", false));
            Assert.Equal(7, CommonUtils.Read("Test", "Number", 0));
            // A missing key and a missing section both fall back to the given default.
            Assert.Equal("def", CommonUtils.Read("Test", "NoSuchKey", "def"));
            Assert.Equal("def", CommonUtils.Read("NoSuchSection", "Text", "def"));
        }

        [Fact]
        public void LegacyRulerIsInterpolatedAndRangeChecked()
        {
            // Lens group 1, x40, focus 200: halfway between the 205 (62.5) and 195 (66.7) breakpoints.
            Assert.Equal(64.6, CommonClass.FocusToRuler(0, 1, CommonClass.G_SCOPE_X40_MODE, 200), 6);
            Assert.Equal(66.7, CommonClass.FocusToRuler(0, 1, CommonClass.G_SCOPE_X40_MODE, 195), 6);
            // Types 0x13 to 0x19 were stored ten times larger.
            Assert.Equal(56.66, CommonClass.FocusToRuler(0, 19, CommonClass.G_SCOPE_X40_MODE, 165), 6);
            Assert.Equal(0.0, CommonClass.FocusToRuler(0, 0, CommonClass.G_SCOPE_X40_MODE, 200));

            Assert.True(CommonClass.RulerCheckRange(CommonClass.G_SCOPE_X40_MODE, 0, 150));
            Assert.False(CommonClass.RulerCheckRange(CommonClass.G_SCOPE_X40_MODE, 0, 200));
            Assert.False(CommonClass.RulerCheckRange(CommonClass.G_SCOPE_X100_MODE, 0, 20));
            Assert.True(CommonClass.RulerCheckRange(CommonClass.G_SCOPE_X250_MODE, 0, 255));
            // No table for the Maxim driver: out of range, and no scale.
            Assert.False(CommonClass.RulerCheckRange(CommonClass.G_SCOPE_X40_MODE, 0x20, 150));
            Assert.Equal(0.0, CommonClass.FocusToRuler(0x20, 1, CommonClass.G_SCOPE_X40_MODE, 150));
        }

        [Fact]
        public void PrintLineAppendsToTheLog()
        {
            // A fresh Guid keeps the mark unique, so text left in the log by an earlier run cannot
            // satisfy the Contains checks.
            string mark = "log mark " + Guid.NewGuid();
            CommonUtils.PrintLine(mark);
            CommonUtils.LogWriter(mark + " again");

            string log = File.ReadAllText(CommonUtils.APP_LOG_PATH);
            // PrintLine prefixes its entry with the calling method's name, here this test's.
            Assert.Contains("> PrintLineAppendsToTheLog():", log);
            Assert.Contains(mark, log);
            Assert.Contains(mark + " again", log);
        }
    }
}
