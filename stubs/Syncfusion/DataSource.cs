// Stand-in for Syncfusion.DataSource (a paid package, not served here): the items of a list and
// the filter that decides which of them are shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        private IEnumerable source;

        internal event EventHandler Refreshed;

        public Predicate<object> Filter { get; set; }

        public IList<object> DisplayItems { get; private set; } = new List<object>();

        internal IEnumerable Source
        {
            get => source;
            set { source = value; RefreshFilter(); }
        }

        public void RefreshFilter()
        {
            var items = source?.Cast<object>() ?? Enumerable.Empty<object>();
            DisplayItems = items.Where(item => Filter == null || Filter(item)).ToList();
            Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
