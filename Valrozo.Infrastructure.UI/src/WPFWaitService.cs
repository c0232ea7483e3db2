namespace Valrozo.Infrastructure.UI
{
    using System.Windows.Input;

    /// <summary>
    /// WPF implementation of <see cref="IWaitService"/>: shows the wait cursor over the whole application.
    /// </summary>
    public class WPFWaitService : IWaitService
    {
        public void DisableWaitState()
        {
            Mouse.OverrideCursor = null;
        }

        public void EnableWaitState()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }
    }
}
