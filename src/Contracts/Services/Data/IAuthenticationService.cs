/*
 * Declares asynchronous registration and sign-in calls returning AuthenticationResponse, plus a
 * synchronous check of whether a user is authenticated.
 */
using Doaa.Models;
using System.Threading.Tasks;

namespace Doaa.Contracts.Services.Data {
	public interface IAuthenticationService {
		Task<AuthenticationResponse> Register(string firstName, string lastName, string email, string userName, string password);

		Task<AuthenticationResponse> Authenticate(string userName, string password);

		bool IsUserAuthenticated();
	}
}
