/*
 * Declares asynchronous get, post, put and delete calls keyed by URI, each with an optional auth
 * token that defaults to empty.
 */
using System;
using System.Threading.Tasks;

namespace Doaa.Contracts.Repository
{
    public interface IGenericRepository
    {
        Task<T> GetAsync<T>(string uri, String authToken = "");

        Task<T> PostAsync<T>(string uri, T data, String authToken = "");

        Task<T> PutAsync<T>(string uri, T data, String authToken = "");

        Task DeleteAsync(string uri, String authToken = "");

        /// <summary>
        /// Unlike PostAsync&lt;T&gt;, the response type R can differ from the payload type T.
        /// </summary>
        Task<R> PostAsync<T, R>(string uri, T data, String authToken = "");
    }
}
