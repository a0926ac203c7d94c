using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui
{
    /// <summary>
    /// The "Welcome to Diver-Office" page (a web page, or its copy beside the program), shown as
    /// text with a link that opens it in the browser, and the choice to show it at start-up.
    /// </summary>
    public class FormWelcome : Form
    {
        private readonly string m_url;

        public FormWelcome(string url)
        {
            m_url = url;
            Text = "Welcome to " + Application.ProductName;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 480);

            // Mono clips a LinkLabel's text once more by its padding, and a pixel short of an
            // underscore: the padding is the panel's, and the link's one pixel at the top lowers its clip.
            var panelLink = new Panel { Dock = DockStyle.Top, Padding = new Padding(6), Height = 28 };
            var link = new LinkLabel { Text = url, Dock = DockStyle.Fill, AutoSize = false, Padding = new Padding(0, 1, 0, 0) };
            panelLink.Controls.Add(link);
            link.LinkClicked += (sender, e) => Process.Start(m_url);
            var textBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = ReadPageText(url) };
            var checkBoxShowAtStartup = new CheckBox { Text = "Show this page at start-up", Checked = Settings.Default.showWelcomeToForm, AutoSize = true, Margin = new Padding(6, 10, 6, 6) };
            checkBoxShowAtStartup.CheckedChanged += (sender, e) =>
            {
                Settings.Default.showWelcomeToForm = checkBoxShowAtStartup.Checked;
                Settings.Default.Save();
            };
            var buttonClose = new Button { Text = "Close" };
            buttonClose.Click += (sender, e) => Close();
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(buttonClose);
            panelBottom.Controls.Add(checkBoxShowAtStartup);
            Controls.Add(textBox);
            Controls.Add(panelLink);
            Controls.Add(panelBottom);
            ActiveControl = buttonClose;
            CancelButton = buttonClose;
        }

        /// <summary>
        /// The page's text without its markup; a page that can't be read gives its error.
        /// </summary>
        private static string ReadPageText(string url)
        {
            try
            {
                string html;
                Uri uri;
                // The copy beside the program may come as a path or as a file: address.
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
                {
                    html = File.ReadAllText(uri.LocalPath);
                }
                else if (File.Exists(url))
                {
                    html = File.ReadAllText(url);
                }
                else
                {
                    using (var client = new WebClient())
                    {
                        html = client.DownloadString(url);
                    }
                }
                html = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                html = Regex.Replace(html, "<(br|/p|/div|/h[1-6]|/li|/tr)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
                string text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", string.Empty));
                return Regex.Replace(text, "(\r?\n[ \t]*){3,}", "\r\n\r\n").Trim();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
