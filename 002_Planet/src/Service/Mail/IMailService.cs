/*
 * Checks an email address and sends a parental control password or numeric confirmation code, each
 * call returning a bool.
 */
namespace Planet.Service.Mail
{
	public interface IMailService
	{
		bool CheckEmail(string email);
		bool SendNewParentalControlPassword(string email, string password);
		bool SendParentalControlConfirmationCode(string email, int code);
	}
}
