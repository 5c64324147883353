namespace ALLATRO.OA.Assistant.Widgets.Control
{
    /// <summary>
    /// GToolScriptRenderer 的按钮尺寸模式
    /// </summary>
    public enum ToolScriptSizeMode
    {
        /// <summary>
        /// 23x23 按钮
        /// </summary>
        small,
        /// <summary>
        /// 25x25 按钮
        /// </summary>
        normal
    }
}
