using System.Web.UI;

namespace solroRio.WebMenu
{
    /// <summary>
    /// Prefixes every key with _prefix, so several settings objects can share one StateBag. With
    /// prefix "1", Height is stored as "1Height".
    /// </summary>
    internal class PrefixedStateBag
    {
        private StateBag _bag;
        private string _prefix;
        internal PrefixedStateBag(string prefix, StateBag bag)
        {
            _prefix = prefix;
            _bag = bag;
        }

        internal object this[string key]
        {
            get
            {
                return _bag[_prefix + key];
            }
            set
            {
                _bag[_prefix + key] = value;
            }
        }
    }
}
