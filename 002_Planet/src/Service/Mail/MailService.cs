/*
 * Validates addresses and sends parental-control emails. The public senders format localized text,
 * and SendMail builds a message from a fixed sender and passes it to SendEmail. SendEmail sets up
 * a Gmail SMTP client on port 587 with TLS and starts an asynchronous send. Errors are logged, not
 * thrown.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Planet.Enums;
using Planet.Tools;

namespace Planet.Service.Mail
{
    class MailService : IMailService
    {
        public bool CheckEmail(string email)
        {
            return Regex.IsMatch(email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
        }

        public bool SendNewParentalControlPassword(string email, string password)
        {
            return SendMail(email, string.Format(LangResources.ParentalControl.ResetPasswordEmailSubject, "PlanetCraft"), string.Format(LangResources.ParentalControl.EmailBody, password));
        }

        public bool SendParentalControlConfirmationCode(string email, int code)
        {
            return SendMail(email, "PlanetCraft", string.Format(LangResources.ParentalControl.ConfirmationCode, code));
        }

        private static void SendEmail(System.Net.Mail.MailMessage mailMessage)
        {
            try
            {
                var smtpClient = new SmtpClient();
                smtpClient.Host = "smtp.gmail.com";
                smtpClient.Port = 587;
                // Login and password are read from the environment on each send, and an unset
                // variable yields null.
                smtpClient.Credentials = new NetworkCredential(System.Environment.GetEnvironmentVariable("PLANET_SMTP_LOGIN"), System.Environment.GetEnvironmentVariable("PLANET_SMTP_PASSWORD"));
                smtpClient.EnableSsl = true;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.UseDefaultCredentials = false;

                // This static callback is shared by the whole application. It accepts only
                // certificates with no policy errors.
                ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };

                // The send runs in the background, so delivery errors are not caught by this try.
                smtpClient.SendAsync(mailMessage, null);
            }
            catch (Exception ex)
            {
                SLogger.LogException(SLogger.LogComponents.Network, ex);
            }
        }

        private bool SendMail(string email, string subject, string body)
        {
            try
            {
                var mailMessage = new MailMessage
                {
                    From = new System.Net.Mail.MailAddress("recovery@mailer.example"),
                    Subject = subject,
                    Body = body,
                    DeliveryNotificationOptions = (System.Net.Mail.DeliveryNotificationOptions.OnFailure | System.Net.Mail.DeliveryNotificationOptions.OnSuccess)
                };

                // A malformed address throws here and is logged below, so the method returns
                // false.
                mailMessage.To.Add(email);
                SendEmail(mailMessage);

                // True means the message was handed off, not that it was delivered.
                return true;
            }
            catch (Exception ex)
            {
                SLogger.LogException(SLogger.LogComponents.Network, ex);
            }


            return false;
        }
    }
}
