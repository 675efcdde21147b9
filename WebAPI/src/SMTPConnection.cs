using System;
using System.Net.Mail;

namespace WebAPI
{
    public class SMTPConnection
    {
        /// <summary>
        ///  Sends m with the SMTP settings of system.net/mailSettings; false when it could not be sent
        /// </summary>
        public bool sendEmail(MailMessage m)
        {
            try
            {
                using (SmtpClient client = new SmtpClient())
                {
                    client.Send(m);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
