/*
 * Looks up localized text by key in the library's resources, using Resources.Culture, which falls
 * back to the current UI culture when null.
 */
using SuperControls.Style.Properties;

namespace SuperControls.Style
{
    /// <summary>
    /// 多语言文本
    /// </summary>
    public static class LangManager
    {
        /// <summary>
        /// 按键读取资源中的文本
        /// </summary>
        public static string? GetValueByKey(string key)
        {
            // Gives null when the key has no entry.
            return Resources.ResourceManager.GetString(key, Resources.Culture);
        }
    }
}
