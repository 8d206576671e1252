/*
 * Declares calling and texting a phone number passed as a string.
 */
namespace Doaa.Contracts.Services.General
{
    public interface IPhoneService
    {
        void MakePhoneCall(string phonno);
        void MakeSMS(string phonno);
    }
}
