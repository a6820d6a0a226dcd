/*
 * Builds and sends SMTP messages from semicolon-separated address lists. When authentication is
 * on, the sender address is the login; otherwise the process's default credentials are used. Each
 * send method creates its own MailMessage and SmtpClient, so calls share only the Err and InnerErr
 * fields. Callers that see only the integer result read the last error text from those fields.
 * Image paths become inline PNG resources tied to an HTML alternate view. The attachment variants
 * add files and append delivery failures to a fixed local log file, and the segmented variant
 * sends one message per To address, copying the same CC, BCC, images and attachments into each.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Threading;

namespace PelmeLia
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM callers reach
    /// these methods only through InterFaceMailSend.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class mailsend : InterFaceMailSend
    {
        /// <summary>
        /// Message of the last caught exception. Every send method resets it to empty at the start,
        /// so it reflects the most recent call.
        /// </summary>
        private string Err = string.Empty;
        /// <summary>
        /// Stack trace of the exception whose message is in Err.
        /// </summary>
        private string InnerErr = string.Empty;

        /// <summary>
        /// Callers read this after a send method returns 1.
        /// </summary>
        public string getError()
        {
            return Err;
        }

        public string getInnerError()
        {
            return InnerErr;
        }

        /// <summary>
        /// Reports the version of the assembly that contains this class, in four-part form such as
        /// 1.0.0.0.
        /// </summary>
        public string getVersion()
        {
            System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName thisAssemblyName = thisAssembly.GetName();
            Version ver = thisAssemblyName.Version;
            return ver.ToString();
        }

        /// <summary>
        /// Returns 0 when the server accepts the message, and 1 on any exception, with the message
        /// in Err. The body is always sent as HTML. Any autentificacion above 0 turns on
        /// credentials, but only a habilitarSSL of exactly 1 turns on SSL, so 2 means no SSL.
        /// </summary>
        public int SendMail(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto,
            string mensaje, string smtphost, int port, int autentificacion, string password, int habilitarSSL, string pathimageBottom)
        {
            int result = 0;
            Err = "";

            // Created before the try so the catch block can still dispose its attachments.
            MailMessage mail = new MailMessage();

            try
            {
                mail.Body = mensaje;

                string[] emai = mailto.Split(';');
                for (int i = 0; i < emai.Length; i++) { if (emai[i].Trim().Length > 0) { mail.To.Add(emai[i]); } }

                string[] emaiBcc = mailtobcc.Split(';');
                for (int i = 0; i < emaiBcc.Length; i++) { if (emaiBcc[i].Trim().Length > 0) { mail.Bcc.Add(emaiBcc[i]); } }

                string[] emaiCc = mailtocc.Split(';');
                for (int i = 0; i < emaiCc.Length; i++) { if (emaiCc[i].Trim().Length > 0) { mail.CC.Add(emaiCc[i]); } }

                mail.Subject = asunto;
                // mostrarcomo becomes the display name shown beside the sender address.
                mail.From = new MailAddress(mailfrom, mostrarcomo);
                mail.IsBodyHtml = true;

                SmtpClient smtpServer = new SmtpClient(smtphost);
                // A port of 0 or less keeps the SmtpClient default, which comes from configuration
                // or is 25.
                if (port > 0) { smtpServer.Port = port; }

                if (autentificacion > 0)
                {
                    // The sender address doubles as the SMTP user name.
                    smtpServer.Credentials = new NetworkCredential(mailfrom, password);
                }
                else
                {
                    // Sends with the Windows credentials of the running process instead.
                    smtpServer.UseDefaultCredentials = true;
                }

                smtpServer.EnableSsl = habilitarSSL == 1 ? true : false;

                // A null pathimageBottom throws here and is reported as 1 like any other failure.
                if (pathimageBottom.Trim().Length > 0)
                {
                    var fileLIst = pathimageBottom.Split(';');
                    if (fileLIst.Length > 0)
                    {
                        //add inline resources
                        AlternateView av1 = AlternateView.CreateAlternateViewFromString(mensaje, null, System.Net.Mime.MediaTypeNames.Text.Html);

                        // Only files that exist become resources, but ContentId numbering follows
                        // list position. For "a.png;missing.png;c.png" the HTML must reference
                        // cid:imageAlerta1 and cid:imageAlerta3.
                        for (int i = 0; i < fileLIst.Length; i++)
                        {
                            if (System.IO.File.Exists(fileLIst[i]))
                            {
                                // Every file is labeled image/png, whatever its real format.
                                LinkedResource lr1 = new LinkedResource(fileLIst[i], "image/png");
                                lr1.ContentId = "imageAlerta" + (i+1);
                                lr1.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                                av1.LinkedResources.Add(lr1);
                            }
                        }

                       // The alternate view carries mensaje again with the linked images, so
                       // clients that render it resolve the cid references.
                       mail.AlternateViews.Add(av1);
                    }
                }

                // Send is synchronous and blocks until the server answers or the client times out.
                smtpServer.Send(mail);

                mail.Attachments.Dispose();
            }
            catch (System.Exception e)
            {
                // Any failure, from address parsing to the SMTP exchange, ends here.
                Err = e.Message;
                InnerErr = e.StackTrace;

                result = 1;

                mail.Attachments.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Follows the same steps as SendMail, but with boolean switches and a body format chosen
        /// by the caller.
        /// </summary>
        public int SendMailWithHTMLFormat(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto, bool isHTMLBody,
            string mensaje, string smtphost, int port, bool autentificacion, string password, bool habilitarSSL, string pathimageBottom)
        {
            int result = 0;

            Err = "";

            MailMessage mail = new MailMessage();

            try
            {
                mail.Body = mensaje;

                string[] emai = mailto.Split(';');
                for (int i = 0; i < emai.Length; i++) { if (emai[i].Trim().Length > 0) { mail.To.Add(emai[i]); } }

                string[] emaiBcc = mailtobcc.Split(';');
                for (int i = 0; i < emaiBcc.Length; i++) { if (emaiBcc[i].Trim().Length > 0) { mail.Bcc.Add(emaiBcc[i]); } }

                string[] emaiCc = mailtocc.Split(';');
                for (int i = 0; i < emaiCc.Length; i++) { if (emaiCc[i].Trim().Length > 0) { mail.CC.Add(emaiCc[i]); } }

                mail.Subject = asunto;
                mail.From = new MailAddress(mailfrom, mostrarcomo);
                mail.IsBodyHtml = isHTMLBody;

                SmtpClient smtpServer = new SmtpClient(smtphost);
                if (port > 0) { smtpServer.Port = port; }

                if (autentificacion)
                {
                    smtpServer.Credentials = new NetworkCredential(mailfrom, password);
                }
                else
                {
                    smtpServer.UseDefaultCredentials = true;
                }

                smtpServer.EnableSsl = habilitarSSL;

                // Inline images are added only for HTML bodies, since cid references need an HTML
                // view. A plain-text body ignores pathimageBottom.
                if (isHTMLBody && pathimageBottom.Trim().Length > 0)
                {
                    var fileLIst = pathimageBottom.Split(';');
                    if (fileLIst.Length > 0)
                    {
                        //add inline resources
                        AlternateView av1 = AlternateView.CreateAlternateViewFromString(mensaje, null, System.Net.Mime.MediaTypeNames.Text.Html);

                        for (int i = 0; i < fileLIst.Length; i++)
                        {
                            if (System.IO.File.Exists(fileLIst[i]))
                            {
                                LinkedResource lr1 = new LinkedResource(fileLIst[i], "image/png");
                                lr1.ContentId = "imageAlerta" + (i+1);
                                lr1.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                                av1.LinkedResources.Add(lr1);
                            }
                        }

                        mail.AlternateViews.Add(av1);
                    }
                }

                smtpServer.Send(mail);

                mail.Attachments.Dispose();
            }
            catch (System.Exception e)
            {
                // Same error contract as SendMail: Err gets the message, InnerErr the stack trace,
                // and the result is 1.
                Err = e.Message;
                InnerErr = e.StackTrace;

                result = 1;

                mail.Attachments.Dispose();
            }

            return result;
        }

        /// <summary>
        /// The message is built before the try, so a bad address, an invalid sender or a null list
        /// throws to the caller instead of returning 1. Only the send itself is guarded.
        /// </summary>
        public int SendMailWithAttanchments(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto, bool isHTMLBody,
          string mensaje, string smtphost, int port, bool autentificacion, string password, bool habilitarSSL, string pathimageBottom, string attanchments)
        {
            int result = 0;

            Err = "";

            MailMessage mail = new MailMessage();

            mail.Body = mensaje;

            string[] emai = mailto.Split(';');
            for (int i = 0; i < emai.Length; i++) { if (emai[i].Trim().Length > 0) { mail.To.Add(emai[i]); } }

            string[] emaiBcc = mailtobcc.Split(';');
            for (int i = 0; i < emaiBcc.Length; i++) { if (emaiBcc[i].Trim().Length > 0) { mail.Bcc.Add(emaiBcc[i]); } }

            string[] emaiCc = mailtocc.Split(';');
            for (int i = 0; i < emaiCc.Length; i++) { if (emaiCc[i].Trim().Length > 0) { mail.CC.Add(emaiCc[i]); } }

            mail.Subject = asunto;
            mail.From = new MailAddress(mailfrom, mostrarcomo);
            mail.IsBodyHtml = isHTMLBody;

            SmtpClient smtpServer = new SmtpClient(smtphost);
            if (port > 0) { smtpServer.Port = port; }

            if (autentificacion)
            {
                smtpServer.Credentials = new NetworkCredential(mailfrom, password);
            }
            else
            {
                smtpServer.UseDefaultCredentials = true;
            }

            smtpServer.EnableSsl = habilitarSSL;

            if (isHTMLBody && pathimageBottom.Trim().Length > 0)
            {
                var fileLIst = pathimageBottom.Split(';');
                if (fileLIst.Length > 0)
                {
                    //add inline resources
                    AlternateView av1 = AlternateView.CreateAlternateViewFromString(mensaje, null, System.Net.Mime.MediaTypeNames.Text.Html);

                    for (int i = 0; i < fileLIst.Length; i++)
                    {
                        if (System.IO.File.Exists(fileLIst[i]))
                        {
                            LinkedResource lr1 = new LinkedResource(fileLIst[i], "image/png");
                            lr1.ContentId = "imageAlerta" + (i + 1);
                            lr1.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                            av1.LinkedResources.Add(lr1);
                        }
                    }

                    mail.AlternateViews.Add(av1);
                }
            }

            // Attachment paths that do not exist are skipped, so a message can go out with fewer
            // files than listed. Each Attachment built from a path holds its file open until the
            // collection is disposed.
            if (attanchments.Trim().Length > 0)
            {
                var fileLIst = attanchments.Split(';');
                if (fileLIst.Length > 0)
                {
                    for (int j = 0; j < fileLIst.Length; j++)  
                    {              
                        if (System.IO.File.Exists(fileLIst[j]))
                        {
                            mail.Attachments.Add(new System.Net.Mail.Attachment(fileLIst[j]));                  
                        }
                    }                
                }
            }

            // Recipient rejections and other failures are handled by separate catches, and only
            // the general one and a failed resend set Err.
            try
            {
                smtpServer.Send(mail);
            }
            catch (SmtpFailedRecipientsException ex)
            {
                // Raised when the server rejects one or more recipients. The message and inner
                // exception are logged first, without a timestamp.
                string logToFile = ex.Message + " " + ex.InnerException + " ";

                for (int j = 0; j < ex.InnerExceptions.Length; j++)
                {
                    logToFile += " " + ex.InnerExceptions[j].FailedRecipient;                  
                }

                File.AppendAllText(@"C:\renravel\log_correos.txt", logToFile);

                // Each inner exception covers one rejected recipient. The first busy or unavailable
                // mailbox blocks the thread for five seconds and resends the whole message once to
                // every recipient; a resend that fails again is handled like the general catch.
                // Other status codes before it append a timestamped line naming that recipient.
                for (int i = 0; i < ex.InnerExceptions.Length; i++)
                {
                    SmtpStatusCode status = ex.InnerExceptions[i].StatusCode;

                    if (status == SmtpStatusCode.MailboxBusy || status == SmtpStatusCode.MailboxUnavailable)
                    {
                        Thread.Sleep(5000);
                        try
                        {
                            smtpServer.Send(mail);
                        }
                        catch (System.Exception e)
                        {
                            Err = e.Message;
                            InnerErr = e.StackTrace;

                            File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "  " + e.Message + " INNER: " + e.InnerException + " STRCK:" + e.StackTrace + " TYPE:" + e.GetType().Name + "\\n");

                            result = 1;
                        }
                        break;
                    }
                    else
                    {
                        File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + " " + logToFile + "  Failed to deliver message to " + ex.InnerExceptions[i].FailedRecipient + "\\n");
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any other failure logs the message, inner exception, stack trace and exception
                // type name, then makes the method return 1.
                Err = e.Message;
                InnerErr = e.StackTrace;

                File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "  " + e.Message + " INNER: " + e.InnerException + " STRCK:" + e.StackTrace + " TYPE:" + e.GetType().Name + "\\n");

                result = 1;

                mail.Attachments.Dispose();
            }


            // Releases attachment file handles after the send, on every path that did not throw.
            mail.Attachments.Dispose();
        

            return result;
        }

        // Cuando se envia a varios destinatarios en un solo correo todos visualizan a quienes se les envio; aqui se envia un correo por destinatario.
        public int SendMailWithAttanchmentsSegmented(string mailto, string mailtocc, string mailtobcc, string mailfrom, string mostrarcomo, string asunto, bool isHTMLBody,
            string mensaje, string smtphost, int port, bool autentificacion, string password, bool habilitarSSL, string pathimageBottom, string attanchments)
        {
            // result becomes 1 once any send reaches the general catch or a resend to a busy or
            // unavailable mailbox fails, and it is never reset. One failure among many addresses
            // still yields 1, while Err keeps only the last message.
            int result = 0;

            Err = "";

            string[] emai = mailto.Split(';');
            MailMessage mail;
            for (int i = 0; i < emai.Length; i++)
            {
                if (emai[i].Trim().Length > 0)
                {
                    // A new MailMessage and SmtpClient are built per address, because the previous
                    // message's attachments are disposed at the end of its iteration.
                    mail = new MailMessage();

                    string[] emaiBcc = mailtobcc.Split(';');
                    for (int y = 0; y < emaiBcc.Length; y++) { if (emaiBcc[y].Trim().Length > 0) { mail.Bcc.Add(emaiBcc[y]); } }

                    string[] emaiCc = mailtocc.Split(';');
                    for (int y = 0; y < emaiCc.Length; y++) { if (emaiCc[y].Trim().Length > 0) { mail.CC.Add(emaiCc[y]); } }

                    // CC and BCC are copied into every message, while To holds only this one
                    // address. A malformed address is logged like a failed send, and the next
                    // address is still tried.
                    try
                    {
                        mail.To.Add(emai[i]);
                    }
                    catch (FormatException e)
                    {
                        Err = e.Message;
                        InnerErr = e.StackTrace;
                        File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + " " + emai[i] + "  " + e.Message + " INNER: " + e.InnerException + " STRCK:" + e.StackTrace + " TYPE:" + e.GetType().Name + "\\n");
                        result = 1;
                        continue;
                    }
                    mail.Body = mensaje;
                    mail.Subject = asunto;
                    mail.From = new MailAddress(mailfrom, mostrarcomo);
                    mail.IsBodyHtml = isHTMLBody;

                    SmtpClient smtpServer = new SmtpClient(smtphost);
                    if (port > 0) { smtpServer.Port = port; }

                    if (autentificacion)
                    {
                        smtpServer.Credentials = new NetworkCredential(mailfrom, password);
                    }
                    else
                    {
                        smtpServer.UseDefaultCredentials = true;
                    }

                    smtpServer.EnableSsl = habilitarSSL;

                    if (isHTMLBody && pathimageBottom.Trim().Length > 0)
                    {
                        var fileLIst = pathimageBottom.Split(';');
                        if (fileLIst.Length > 0)
                        {
                            //add inline resources
                            AlternateView av1 = AlternateView.CreateAlternateViewFromString(mensaje, null, System.Net.Mime.MediaTypeNames.Text.Html);

                            for (int x = 0; x < fileLIst.Length; x++)
                            {
                                // Inline images are reread from disk for every address.
                                if (System.IO.File.Exists(fileLIst[x]))
                                {
                                    LinkedResource lr1 = new LinkedResource(fileLIst[x], "image/png");
                                    lr1.ContentId = "imageAlerta" + (x + 1);
                                    lr1.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                                    av1.LinkedResources.Add(lr1);
                                }
                            }

                            mail.AlternateViews.Add(av1);
                        }
                    }

                    if (attanchments.Trim().Length > 0)
                    {
                        var fileLIst = attanchments.Split(';');
                        if (fileLIst.Length > 0)
                        {
                            for (int j = 0; j < fileLIst.Length; j++)
                            {
                                // Attachment files are reopened for each message, so a file
                                // deleted mid-loop is silently left off later messages.
                                if (System.IO.File.Exists(fileLIst[j]))
                                {
                                    mail.Attachments.Add(new System.Net.Mail.Attachment(fileLIst[j]));
                                }
                            }
                        }
                    }



                    try
                    {
                        // A failure for one address does not stop the loop, and the next address
                        // is still tried.
                        smtpServer.Send(mail);
                    }
                    catch (SmtpFailedRecipientsException ex)
                    {
                        string logToFile = ex.Message + " " + ex.InnerException + " ";

                        for (int j = 0; j < ex.InnerExceptions.Length; j++)
                        {
                            logToFile += " " + ex.InnerExceptions[j].FailedRecipient;
                        }

                        File.AppendAllText(@"C:\renravel\log_correos.txt", logToFile);

                        for (int y = 0; y < ex.InnerExceptions.Length; y++)
                        {
                            SmtpStatusCode status = ex.InnerExceptions[y].StatusCode;

                            if (status == SmtpStatusCode.MailboxBusy || status == SmtpStatusCode.MailboxUnavailable)
                            {
                                Thread.Sleep(5000);
                                try
                                {
                                    smtpServer.Send(mail);
                                }
                                catch (System.Exception e)
                                {
                                    Err = e.Message;
                                    InnerErr = e.StackTrace;

                                    File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + " " + emai[i] + "  " + e.Message + " INNER: " + e.InnerException + " STRCK:" + e.StackTrace + " TYPE:" + e.GetType().Name + "\\n");

                                    result = 1;
                                }
                                break;
                            }
                            else
                            {
                                // This timestamped line names the intended To address instead of
                                // repeating the logged exception text.
                                File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + " " + emai[i] + "  Failed to deliver message to " + ex.InnerExceptions[y].FailedRecipient + "\\n");
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Err = e.Message;
                        InnerErr = e.StackTrace;

                        // The log line includes the To address, so failures can be matched to
                        // recipients even though Err keeps only the last one.
                        File.AppendAllText(@"C:\renravel\log_correos.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + " " + emai[i] + "  " + e.Message + " INNER: " + e.InnerException + " STRCK:" + e.StackTrace + " TYPE:" + e.GetType().Name + "\\n");

                        result = 1;

                        mail.Attachments.Dispose();
                    }

                    // Closes this message's attachment files before the next iteration opens them
                    // again.
                    mail.Attachments.Dispose();
                }
            }
            

            

            return result;
        }
    }
}
