using System.Windows.Forms;

namespace Skyhook
{
    /// <summary>
    /// Фильтр перехвата сообщений WM_DESTROY
    /// </summary>
    /// <remarks>Если фильтр установлен в приложении, событие OnDestroyMessage возбуждается для любого окна
    /// </remarks>
    public class DestroyMessageFilter : IMessageFilter
    {
        /// <summary>
        /// Обработчик окна было уничтожен
        /// </summary>
        public event Events.EmptyEvent OnDestroyMessage;

        /// <summary>
        /// Handlers run on FormClosing, on Disposed and on every WM_DESTROY seen, so they may run
        /// several times during one shutdown.
        /// </summary>
        public DestroyMessageFilter(Form form) { form.Disposed += (FormDisposed); form.FormClosing += (FormDisposed); }

        private void FormDisposed(object sender, System.EventArgs e) { Events.RaiseEmptyEvent(OnDestroyMessage); }

        private const int WM_DESTROY = 0x0002;
        #region IMessageFilter Members
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_DESTROY)
            {
                Events.RaiseEmptyEvent(OnDestroyMessage);
            }
            // Returning false lets WM_DESTROY and every other message go on to its window.
            return false;
        }
        #endregion
    }
}
