/*
 * A settings dialog that works on a snapshot of the shared configuration. The snapshot is
 * serialised once, when the form is built. On a failed parse the dialog stays open and
 * MainForm.configValue is left unchanged. A successful OK swaps in a new ConfigValue object rather
 * than editing the old one, then sets DialogResult, which closes the dialog.
 */
using System;
using System.Windows.Forms;
using CommonLib.Config;
using Newtonsoft.Json;

namespace DataCollectionSystem
{
    /// <summary>
    /// 系统设置: the settings of DeviceConfig.json as JSON text. OK keeps them in
    /// MainForm.configValue and saves the file; an entry that cannot be read back is refused.
    /// </summary>
    public class FormSystemSetting : Form
    {
        private readonly TextBox textConfig = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public FormSystemSetting()
        {
            Text = "系统设置";
            Width = 700;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;

            textConfig.Name = "textConfig";
            textConfig.Multiline = true;
            textConfig.ScrollBars = ScrollBars.Both;
            textConfig.Dock = DockStyle.Fill;
            // Serialised once at construction, so later changes to configValue do not show while
            // the dialog is open.
            textConfig.Text = JsonConvert.SerializeObject(MainForm.configValue, Formatting.Indented);

            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.Dock = DockStyle.Right;
            btnOK.Click += BtnOK_Click;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.Dock = DockStyle.Right;
            // DialogResult closes a modal form with no handler; OK sets its own only after a
            // successful save.
            btnCancel.DialogResult = DialogResult.Cancel;

            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            Controls.Add(textConfig);
            // Docked controls are laid out in reverse order of adding, so the bottom panel is
            // placed first and the filling text box takes the rest.
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            ConfigValue config;
            try
            {
                config = JsonConvert.DeserializeObject<ConfigValue>(textConfig.Text);
                // A document that is just null deserialises to null, so it is turned into an error
                // and takes the same message path.
                if (config == null) throw new JsonException("设置为空");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "设置有误");
                // Returning without a DialogResult keeps the dialog open so the text can be
                // corrected.
                return;
            }
            // Keeps the current file name whatever the edited text held, so SaveConfig writes back
            // to the same file.
            config.m_FileName = MainForm.configValue.m_FileName;
            MainForm.configValue = config;
            config.SaveConfig();
            DialogResult = DialogResult.OK;
        }
    }
}
