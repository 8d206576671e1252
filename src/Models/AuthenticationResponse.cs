namespace Doaa.Models
{
    /// <summary>
    /// The answer of IAuthenticationService.
    /// </summary>
    public class AuthenticationResponse
    {
    }
}
