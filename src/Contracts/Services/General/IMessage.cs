/*
 * Declares long- and short-duration message display; getSQLConnection uses ShortTime to report
 * failures.
 */
namespace Doaa.Contracts.Services.General {
	public interface IMessage {
		void LongTime(string message);

		void ShortTime(string message);
	}
}
