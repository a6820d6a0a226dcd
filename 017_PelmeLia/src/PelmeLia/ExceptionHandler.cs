/*
 * Writes a plain-text error report for an exception to a log file, optionally adding a screenshot
 * and showing the message to the user. LogException gathers application, machine and timing
 * details, then calls five recursive helpers that each walk the InnerException chain from the
 * innermost exception outward to list types, messages, sources, methods and stack traces. The log
 * path given to the constructor is kept in a field. When it is empty, LogException replaces it on
 * first use with Err.log next to the executable. TakeScreenShot reads that same field to place its
 * picture, so the path must be settled before it runs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Reflection;

namespace PelmeLia
{
    /// <summary>
    /// 
    // Manejador centralizado de errores
    /// 
    /// </summary>
    class ExceptionHandler
    {
        #region API Declaration

        /// <summary>
        /// Native GDI and window calls used only by TakeScreenShot to copy the screen's device
        /// context into a bitmap; handles are passed as 32-bit ints.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int BitBlt(int hDestDC, int x, int y, int nWidth, int nHeight, int hSrcDC, int xSrc, int ySrc, int dwRop);
        [DllImport("user32")]
        private static extern int GetDC(int hwnd);
        [DllImport("user32")]
        private static extern int ReleaseDC(int hwnd, int hdc);

        #endregion
        #region Variables
        
        /// <summary>
        /// Log file path. It may start empty; LogException then sets it once, and later calls and
        /// TakeScreenShot reuse that value.
        /// </summary>
        private string _logpath = string.Empty;
        /// <summary>
        /// Full path of the last screenshot, or empty when none was saved; LogException reads it
        /// right after TakeScreenShot returns.
        /// </summary>
        private string _pictureName = string.Empty;

        #endregion

        #region Constructor

        public ExceptionHandler(string logPath)
        {
            _logpath = logPath;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Builds the whole report in memory and appends it with one call, so a failure while
        /// building the text leaves the file untouched. Every error, including a failing file
        /// write, is swallowed by the outer catch, so the method never throws to its caller; such a
        /// failure also skips the message box.
        /// </summary>
        public void LogException(Exception exception, bool showmsg, bool takeScreenShot)
        {
            try
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName name = asm.GetName();
                Version ver = name.Version;

                var sb = new StringBuilder();
                string exctype = string.Empty;

                sb.AppendLine("");
                sb.AppendLine("================================================================================================================");
                sb.AppendLine("Aplicación:               " + Application.ProductName);
                sb.AppendLine("Versión:                  " + Application.ProductVersion);
                sb.AppendLine("Versión DLL:              " + ver.ToString());
                sb.AppendLine("Fecha DLL  :              " + "27/09/2013");
                sb.AppendLine("Fecha:                    " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                sb.AppendLine("Equipo:                   " + SystemInformation.ComputerName);
                sb.AppendLine("Usuario:                  " + SystemInformation.UserName);
                sb.AppendLine("Sistema operativo:        " + Environment.OSVersion.ToString());
                sb.AppendLine("Configuración regional:   " + CultureInfo.CurrentCulture.Name);
                // Uptime is the current time minus the process start time, printed as a TimeSpan,
                // e.g. 01:02:03.4567890 for just over an hour.
                sb.AppendLine("App up time:              " + (DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime).ToString());


                sb.AppendLine("");
                sb.AppendLine("Exception classes:");
                // Each section lists the chain innermost first: an InvalidOperationException
                // wrapping an IOException prints System.IO.IOException, then
                // System.InvalidOperationException.
                sb.Append(GetExceptionTypeStack(exception));
                sb.AppendLine("");
                sb.AppendLine("Exception messages:");
                exctype = GetExceptionMessageStack(exception);
                sb.Append(exctype);
                sb.AppendLine("");
                sb.AppendLine("Sources:");
                sb.Append(GetExceptionSource(exception));
                sb.AppendLine("");

                sb.AppendLine("Methods:");
                sb.Append(GetExceptionTargetSite(exception));
                sb.AppendLine("");

                sb.AppendLine("Stack Traces:");
                sb.Append(GetExceptionCallStack(exception));

              #region LoadFile

                // This must run before the screenshot step, because TakeScreenShot derives its
                // folder from _logpath; the default stays in the field for later calls.
                if (string.IsNullOrEmpty(_logpath))
                {
                    _logpath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Err.log";
                }

                // TakeScreenShot catches its own errors and leaves _pictureName empty, so a failed
                // capture usually shows as an empty path here; this catch only covers what still
                // escapes.
                if (takeScreenShot)
                {
                    try
                    {
                        TakeScreenShot();
                        sb.AppendLine("");
                        sb.AppendLine("Screenshot placed at:\t" + this._pictureName);
                    }
                    catch (Exception ex)
                    {
                        sb.AppendLine("Screenshot Error:" + ex.Message);
                    }
                }

                File.AppendAllText(_logpath, sb.ToString());
                #endregion
                // Only the outermost exception's message is shown, and only after the log was
                // appended.
                if (showmsg)
                    MessageBox.Show(exception.Message.ToString(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Captures the primary screen into a PNG in a LogPictures folder beside the log file and
        /// records its path in _pictureName; any failure clears that field instead of throwing.
        /// </summary>
        private void TakeScreenShot()
        {
            this._pictureName = string.Empty;
            try
            {
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                using (Bitmap bmp = new Bitmap(rect.Width, rect.Height))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                // GetDC(0) returns the device context of the whole screen. It is released with
                // ReleaseDC, and the bitmap's HDC with ReleaseHdc, before the bitmap is saved.
                int hdc = GetDC(0);
                IntPtr hMemDC = g.GetHdc();
                // Copies an area the size of the primary screen from origin 0,0 into the bitmap.
                BitBlt(hMemDC.ToInt32(), 0, 0, rect.Width, rect.Height, hdc, 0, 0, 13369376);
                g.ReleaseHdc(hMemDC);
                ReleaseDC(0, hdc);

                string ext = "." + System.Drawing.Imaging.ImageFormat.Png.ToString().ToLower();
                var dir = Path.Combine(Path.GetDirectoryName(this._logpath), @"LogPictures\");

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // Names the file after the current tick count, e.g. [638000000000000000].png, and
                // appends .png when it is missing. If that file exists, a new name is built from
                // the previous one and the current ticks until an unused one is found.
                do
                {
                    this._pictureName = Path.Combine(dir, string.Format("{0}[{1}]", _pictureName, DateTime.Now.Ticks));
                    if (Path.GetExtension(_pictureName) != ext)
                    {
                        this._pictureName = this._pictureName + ext;
                    }
                } while (File.Exists(this._pictureName));

                bmp.Save(this._pictureName, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch
            {
                this._pictureName = string.Empty;
            }
        }
        /// <summary>
        /// Recurses to the innermost exception first, then appends the current one, each indented
        /// by three spaces; the helpers below follow the same order.
        /// </summary>
        private string GetExceptionTypeStack(Exception e)
        {
            if (e.InnerException != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(GetExceptionTypeStack(e.InnerException));
                sb.AppendLine("   " + e.GetType().ToString());
                return sb.ToString();
            }
            else
            {
                return "   " + e.GetType().ToString();
            }
        }

        private string GetExceptionMessageStack(Exception e)
        {
            if (e.InnerException != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(this.GetExceptionMessageStack(e.InnerException));
                sb.AppendLine("   " + e.Message);
                return sb.ToString();
            }
            else
            {
                return "   " + e.Message;
            }
        }

        private string GetExceptionSource(Exception e)
        {
            if (e.InnerException != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(GetExceptionSource(e.InnerException));
                sb.AppendLine("   " + e.Source);
                return sb.ToString();
            }
            else
            {
                return "   " + e.Source;
            }
        }

        private string GetExceptionTargetSite(Exception e)
        {
            if (e.InnerException != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(GetExceptionTargetSite(e.InnerException));
                sb.AppendLine("   " + (e.TargetSite != null ? e.TargetSite.Name : string.Empty));
                return sb.ToString();
            }
            else
            {
                return "   " + (e.TargetSite != null ? e.TargetSite.Name : string.Empty);
            }
        }

        /// <summary>
        /// Stack traces are not indented. Each block is separated by a marker line, with the
        /// innermost exception's trace first.
        /// </summary>
        private string GetExceptionCallStack(Exception e)
        {
            if (e.InnerException != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(GetExceptionCallStack(e.InnerException));
                sb.AppendLine("--- Next Call Stack:");
                sb.AppendLine(e.StackTrace);
                return sb.ToString();
            }
            else
            {
                return e.StackTrace;
            }
        }
        #endregion
    }
}
