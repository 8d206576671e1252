/*
 * Declares a single method that callers use to close the app.
 */
namespace Doaa.Contracts.Services.General {
	public interface ICloseApp {
		void CloseApp();
	}
}
