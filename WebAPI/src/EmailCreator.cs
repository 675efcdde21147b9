using System.Net.Mail;

namespace WebAPI
{
    public class EmailCreator
    {
        /// <summary>
        ///  Mail telling the user that the password of account id was changed (the password itself,
        ///  which the caller hands over hashed, is not written); the sender is the "from" of system.net/mailSettings
        /// </summary>
        public MailMessage newPasswordEmail(string email, string password, int id)
        {
            MailMessage mail = new MailMessage();
            mail.To.Add(email);
            mail.Subject = "Password changed";
            mail.Body = "The password of account " + id + " was changed.";
            return mail;
        }
    }
}
