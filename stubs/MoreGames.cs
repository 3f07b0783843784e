// Stand-in for the more-games panel plug-in: nothing is drawn; the panel is shown until Close.
using System;
using UnityEngine;

namespace ZalderexMoreGames
{
    public class MoreGamesPanelController
    {
        public static MoreGamesPanelController Instance { get; } = new MoreGamesPanelController();

        bool shown;
        public Action showPanelEvent;
        public Action hidePanelEvent;

        public bool IsShowPanel() { return shown; }

        public void Show()
        {
            shown = true;
            Debug.Log("More games panel shown");
            showPanelEvent?.Invoke();
        }

        public void Close()
        {
            if (!shown) return;
            shown = false;
            Debug.Log("More games panel closed");
            hidePanelEvent?.Invoke();
        }
    }
}
