// Stand-in for the Tesseract .NET wrapper: an engine for one language that reads the text in a
// bitmap, handing the image on to Debian's tesseract program (packages tesseract-ocr,
// tesseract-ocr-eng, tesseract-ocr-kor). The language data comes from datapath when it holds
// LANG.traineddata, otherwise from the program's own tessdata folder.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Tesseract
{
    public enum EngineMode
    {
        Default = 3
    }

    /// <summary>Holds nothing between calls here: each Process runs the program once.</summary>
    public class TesseractEngine : IDisposable
    {
        private readonly string datapath;
        private readonly string language;
        private readonly EngineMode engineMode;

        public TesseractEngine(string datapath, string language, EngineMode engineMode)
        {
            this.datapath = datapath;
            this.language = language;
            this.engineMode = engineMode;
        }

        public Page Process(Bitmap image)
        {
            string imagePath = Path.Combine(Path.GetTempPath(), "tesseract-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                image.Save(imagePath, ImageFormat.Png);
                string arguments = "\"" + imagePath + "\" stdout -l " + language + " --oem " + (int)engineMode;
                if (File.Exists(Path.Combine(datapath, language + ".traineddata")))
                {
                    arguments += " --tessdata-dir \"" + Path.GetFullPath(datapath) + "\"";
                }
                ProcessStartInfo info = new ProcessStartInfo("tesseract", arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    StandardOutputEncoding = Encoding.UTF8
                };
                using (System.Diagnostics.Process tesseract = System.Diagnostics.Process.Start(info))
                {
                    StringBuilder errors = new StringBuilder();
                    tesseract.ErrorDataReceived += (s, e) => { if (e.Data != null) errors.AppendLine(e.Data); };
                    tesseract.BeginErrorReadLine();
                    string text = tesseract.StandardOutput.ReadToEnd();
                    tesseract.WaitForExit();
                    if (tesseract.ExitCode != 0)
                    {
                        throw new InvalidOperationException("tesseract (" + language + ") failed: " + errors);
                    }
                    return new Page(text);
                }
            }
            finally
            {
                File.Delete(imagePath);
            }
        }

        public void Dispose()
        {
        }
    }

    public class Page : IDisposable
    {
        private readonly string text;

        internal Page(string text)
        {
            this.text = text;
        }

        public string GetText()
        {
            return text;
        }

        public void Dispose()
        {
        }
    }
}
