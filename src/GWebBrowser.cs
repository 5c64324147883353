/*
 * A WebBrowser that, after each document loads, writes the joined CSSStyle entries into the body's
 * inline style and evaluates each JavaScripts file with eval. The CallClient and CallClientAsync
 * overloads call one of three page-side global functions with the target name, the arguments and,
 * for the async forms, an extra "async" string. DelayPageUrl shows the loading page, which then
 * navigates to the given address.
 */
using ALLATRO.OA.Assistant.Widgets.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Core.Extensions;
using System.IO;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GWebBrowser : WebBrowser
    {
        private System.ComponentModel.IContainer components;

        #region "释放资源"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region "Windows Form Designer generated code"

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // GWebBrowser
            //
            this.AllowWebBrowserDrop = false;
            this.ScriptErrorsSuppressed = true;
            this.ResumeLayout(false);
        }

        #endregion

        public GWebBrowser() {
            InitializeComponent();
        }

        /// <summary>
        /// The container must not be null; adding to it ties this control's disposal to the
        /// container. Only this constructor turns scroll bars off.
        /// </summary>
        public GWebBrowser(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            this.ScrollBarsEnabled = false;
            this.WebBrowserShortcutsEnabled = true;
            this.IsWebBrowserContextMenuEnabled = true;
        }


        /// <summary>
        /// 自定义Style最后设置
        /// </summary>
        [Category("自定义属性"), Description("加载指定样式内容")]
        public string[] CSSStyle { get; set; }

        /// <summary>
        /// 加载自定义内部脚本
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            #region 加载样式

            if (CSSStyle != null && CSSStyle.Length > 0)
            {
                // Entries are joined with no separator, so each should end with a semicolon:
                // {"color:red;", "margin:0"} gives "color:red;margin:0". Any inline style already
                // on the body is replaced.
                Document.Body.SetAttribute("style", string.Join("", CSSStyle));
            }
            #endregion
            #region 加载脚本
            if (JavaScripts != null)
            {
                string jsName;
                foreach (var name in JavaScripts)
                {
                    // An absolute name is returned unchanged; a relative one resolves against the
                    // application base directory.
                    jsName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
                    // Files run in array order; a missing file throws, which skips later files and
                    // the base call, so DocumentCompleted is not raised for that load.
                    Document.InvokeScript("eval", new[] { File.ReadAllText(jsName) });
                }
            }
            #endregion

            // Runs after styles and scripts are applied, so DocumentCompleted subscribers see the
            // prepared page.
            base.OnDocumentCompleted(e);
        }

        /// <summary>
        /// 加载本地脚本
        /// </summary>
        [Description("加载本地脚本资源路径集合"), Category("自定义属性")]
        public string[] JavaScripts { get; set; }


        /// <summary>
        /// 创建新窗口事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNewWindow(CancelEventArgs e)
        {
            //获取自定义标记
            var cookies = Document.Cookie;
            //获取路由
            string routerStr = Document.Url.ToString();
            base.OnNewWindow(e);
        }

        /// <summary>
        /// 调用Client同名JS方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public string CallClient(string name, object arguments) {
            // Convert.ToString turns a null script result into an empty string. A string argument
            // binds to the string overload instead, because string is the more specific type.
            return Convert.ToString(Document.InvokeScript("_assistant_FromServerAsObjectParams", new object[] { name, arguments.ToJson() }));
        }

        /// <summary>
        /// 异步调用Client同名JS方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public string CallClientAsync(string name, object arguments)
        {
            // Differs from CallClient only by the third argument "async".
            return Convert.ToString(Document.InvokeScript("_assistant_FromServerAsObjectParams", new object[] { name, arguments.ToJson(), "async" }));
        }

        /// <summary>
        /// 调用Client同名JS方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public string CallClient(string name, string arguments)
        {
            // The string is passed through unchanged, with no ToJson conversion.
            return Convert.ToString(Document.InvokeScript("_assistant_FromServerAsStringParams", new object[] { name, arguments }));
        }

        /// <summary>
        /// 异步调用Client同名JS方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public string CallClientAsync(string name, string arguments)
        {
            return Convert.ToString(Document.InvokeScript("_assistant_FromServerAsStringParams", new object[] { name, arguments, "async" }));
        }

        /// <summary>
        /// 调用Client同名JS方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string CallClient(string name)
        {
            return Convert.ToString(Document.InvokeScript("_assistant_FromServerAsNoParams", new object[] { name }));
        }

        /// <summary>
        /// 异步调用Client同名JS方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string CallClientAsync(string name)
        {
            return Convert.ToString(Document.InvokeScript("_assistant_FromServerAsNoParams", new object[] { name, "async" }));
        }

        /// <summary>
        /// 延迟加载模式
        /// </summary>
        [Description("延迟加载页面"), Category("自定义属性")]
        public string DelayPageUrl
        {
            // Write-only. The value goes verbatim between single quotes in the script, and the
            // redirect fires 100 ms after the script runs; both pages pass through
            // OnDocumentCompleted, so CSSStyle and JavaScripts apply to each.
            set { DocumentText = Resources.loading + "<script>setTimeout(function(){window.location.href='" + value + "';},100)</script>"; }
        }
    }
}
