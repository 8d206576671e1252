/*
 * Declares a search-text change handler and an event that carries the new text.
 */
using System;

namespace Doaa.Contracts.Services.General
{
    public interface ISearchPage
    {
        void OnSearchBarTextChanged(string text);
        event EventHandler<string> SearchBarTextChanged;
    }
}
