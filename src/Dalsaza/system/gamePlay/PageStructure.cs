namespace Dalsaza.system.gamePlay
{
    /// <summary>
    /// A page that is shown by activating it and hidden by deactivating it.
    /// </summary>
    public class PageStructure : StateBase
    {
        /// <summary>
        /// Sets the page's content up before it is shown; a page with content overrides it.
        /// </summary>
        public virtual void Init()
        {
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
