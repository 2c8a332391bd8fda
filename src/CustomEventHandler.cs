using System;

namespace SuperControls.Style
{
    /// <summary>
    /// 控件之间共用的事件
    /// </summary>
    public static class CustomEventHandler
    {
        /// <summary>
        /// 重新渲染，每个 Pagination 都会订阅并刷新
        /// </summary>
        public static event EventHandler? ReRender;

        /// <summary>
        /// 触发重新渲染
        /// </summary>
        public static void RaiseReRender()
        {
            ReRender?.Invoke(null, EventArgs.Empty);
        }
    }
}
