using System.Collections.Generic;

namespace Assets.FenvilorLib.Unity3D.Pages
{
    /// <summary>
    /// Shows one page at a time and keeps the pages behind it; going back closes the active page's
    /// top popup before it leaves the page.
    /// </summary>
    public class NavigationController
    {
        private readonly List<PageBase> _history = new List<PageBase>();
        private PageBase _current;

        public PageBase ActivPage()
        {
            return _current;
        }

        /// <summary>
        /// A page that is already behind the active one is returned to, dropping the pages after it.
        /// </summary>
        public void NavitageTo(PageBase page, object arg)
        {
            var index = _history.IndexOf(page);
            if (index >= 0)
                _history.RemoveRange(index, _history.Count - index);
            else if (_current != null)
                _history.Add(_current);
            Show(page, arg);
        }

        public void GoBack()
        {
            if (_current == null)
                return;

            var popUps = _current.PopUps;
            if (popUps.Count > 0)
            {
                var top = popUps[popUps.Count - 1];
                popUps.RemoveAt(popUps.Count - 1);
                UnityEngine.Object.Destroy(top.gameObject);
                if (top.Closed != null)
                    top.Closed();
                return;
            }

            if (_history.Count == 0)
                return;
            var previous = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
            Show(previous, null);
        }

        private void Show(PageBase page, object arg)
        {
            if (_current != null)
            {
                _current.OnNavigatedFrom();
                _current.gameObject.SetActive(false);
            }
            _current = page;
            page.gameObject.SetActive(true);
            page.OnNavigatedTo(arg);
        }
    }
}
