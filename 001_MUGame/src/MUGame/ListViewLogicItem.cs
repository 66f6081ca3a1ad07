namespace MUGame
{
    /// <summary>
    /// One entry of a virtualised list: its UI is shown, hidden and refreshed by
    /// ListItemGraphicUpdateMgr as it enters and leaves the view.
    /// </summary>
    public class ListViewLogicItem
    {
        public GameUIComponent UI;
        public System.Action<ListViewLogicItem> OnRefresh;

        public bool IsReleased { get; set; }

        public void ForceRefresh()
        {
            if (OnRefresh != null)
            {
                OnRefresh(this);
            }
        }

        public void SetVisible(bool visible)
        {
            if (UI != null)
            {
                UI.Visible = visible;
            }
        }
    }
}
