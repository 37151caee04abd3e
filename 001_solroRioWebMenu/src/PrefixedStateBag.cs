using System.Web.UI;

namespace solroRio.WebMenu
{
    /// <summary>
    /// Prefixes every key with _index, so several settings objects can share one StateBag. With
    /// prefix "1", Height is stored as "1Height".
    /// </summary>
    internal class PrefixedStateBag
    {
        private StateBag _bag;
        private string _index;
        internal PrefixedStateBag(string index, StateBag bag)
        {
            _index = index;
            _bag = bag;
        }

        internal object this[string key]
        {
            get
            {
                return _bag[_index + key];
            }
            set
            {
                _bag[_index + key] = value;
            }
        }
    }
}
